/*
 * Component logger that writes to the Windows event log through a FailSafeEventLogger it creates
 * and disposes, prefixing each message with its category line and skipping Verbose writes.
 */
#region Using Directives

using System;
using Enterprise.Common.Aop;

#endregion

namespace Enterprise.Common.Logging
{
    public sealed class StartupEmergencyLogger : IComponentLogger
    {
        #region Constructor

        public StartupEmergencyLogger([NotEmpty]string category, [NotEmpty]string eventLogName, [NotEmpty]string sourceName)
        {
            _category = category;
            _eventLogger = new FailSafeEventLogger(eventLogName, sourceName);
        }

        #endregion

        #region Implementation of IComponentLogger

        public void Write(EventSeverity severity, [NotEmpty]string eventMessage)
        {
            if (severity == EventSeverity.Verbose)
            {
                // Skip this severity.
                return;
            }
            // E.g. category Kernel and message Started are written as "Kernel" and "Started" on
            // two lines.
            _eventLogger.WriteMessage(_category + Environment.NewLine + eventMessage, severity);
        }

        public void Write(Exception exception)
        {
            // Exceptions are written as Critical with their full ToString text.
            Write(EventSeverity.Critical, exception.ToString());
        }

        #endregion

        #region Implementation of IDisposable

        public void Dispose()
        {
            _eventLogger.Dispose();
        }

        #endregion

        public static StartupEmergencyLogger CreateDefault(string sourceName, string logName)
        {
            // The parameter order differs from the constructor's: source name comes first here and
            // log name first there; the category is Constants.KernelCategoryName.
            return new StartupEmergencyLogger(Constants.KernelCategoryName, logName, sourceName);
        }

        #region Data

        private readonly FailSafeEventLogger _eventLogger;
        private readonly string _category;

        #endregion
    }
}
