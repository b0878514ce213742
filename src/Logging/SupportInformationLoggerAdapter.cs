namespace Enterprise.Common.Logging
{
    /// <summary>
    /// Logs support information to a component logger, as information messages.
    /// </summary>
    public sealed class SupportInformationLoggerAdapter : ISupportInformationLogger
    {
        private readonly IComponentLogger _componentLogger;

        public SupportInformationLoggerAdapter(IComponentLogger componentLogger)
        {
            _componentLogger = componentLogger;
        }

        public void Log(string message)
        {
            // Every support message is written at Information severity, with no other level
            // possible here.
            _componentLogger.Write(EventSeverity.Information, message);
        }
    }
}
