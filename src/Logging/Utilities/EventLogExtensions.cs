/*
 * Writes to the Windows event log with EventSeverity values mapped through ToEventLogEntryType and
 * with messages cut to MaxMessageLength characters first.
 */
#region Usings

using System;
using System.Diagnostics;
using Enterprise.Common.Aop;

#endregion

namespace Enterprise.Common.Logging
{
    public static class EventLogExtensions
    {
        #region Public Interface

        public static void WriteMessage(this EventLog eventLog, [NotEmpty]string message, EventSeverity eventType, short category, int eventId)
        {
            eventLog.WriteEntry(CropMessageToEventLogReceivableLength(message), eventType.ToEventLogEntryType(), eventId, category);
        }

        public static void WriteMessage(this EventLog eventLog, [NotEmpty]string message, EventSeverity eventType)
        {
            // Passes no event id or category, so EventLog's defaults apply.
            eventLog.WriteEntry(CropMessageToEventLogReceivableLength(message), eventType.ToEventLogEntryType());
        }

        #endregion


        #region Utilities

        // Event log max message length = 32000 (from .NET source code). Using slightly shorter value.
        private const int MaxMessageLength = 30000;

        private static string CropMessageToEventLogReceivableLength(string message)
        {
            // E.g. a 45000-character message keeps its first 30000 characters, while shorter ones
            // pass unchanged.
            return message.Substring(0, Math.Min(message.Length, MaxMessageLength));
        }

        #endregion
    }
}
