namespace Enterprise.Common.Logging
{
    /// <summary>
    /// Logs support information to the product log.
    /// </summary>
    public interface ISupportInformationLogger
    {
        /// <summary>
        /// SupportInformationLoggerAdapter writes each message at Information severity.
        /// </summary>
        void Log(string message);
    }
}
