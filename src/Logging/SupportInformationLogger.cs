/*
 * Writes support-information messages to a typed component logger, tagging each one as
 * SupportInformationEvent.SupportInformation.
 */
#region Using Directives


#endregion


namespace Enterprise.Common.Logging
{
    /// <summary>
    /// Provides support information logging to product syslog
    /// </summary>
    public sealed class SupportInformationLogger :
        ISupportInformationLogger
    {
        #region Constructor

        public SupportInformationLogger(IComponentLogger<SupportInformationEvent> componentLogger)
        {
            _componentLogger = componentLogger;
        }
        

        #endregion
                                                
        #region Implementation of ISupportInformationLogger

        public void Log(string message)
        {
            // The message goes out unchanged; severity and formatting are left to the typed
            // logger.
            _componentLogger.Write(message, SupportInformationEvent.SupportInformation);
        }
        #endregion

        #region Data

        private readonly IComponentLogger<SupportInformationEvent> _componentLogger;

        #endregion
    }
}
