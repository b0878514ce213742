#region Using Directives

using System.Collections.Generic;
using System.Diagnostics;

#endregion

namespace Enterprise.Common.Logging
{
    public static class EventSeverityExtensions
    {
        #region Public Interface

        /// <summary>
        /// Critical folds to Error and Verbose to Information, so the event log cannot tell either
        /// pair apart.
        /// </summary>
        public static EventLogEntryType ToEventLogEntryType(this EventSeverity eventSeverity)
        {
            // A severity missing from the table throws KeyNotFoundException, so any new
            // EventSeverity value must be added there.
            return SeverityToEntryType[eventSeverity];
        }

        #endregion

        #region Internals

        // Event viewer (and some other parts of operating system) don't support such values:
        // EventSeverity.Critical | EventSeverity.Verbose
        // So I map then in an optmized way to achieve less functionality in trade for observability

        private static readonly IDictionary<EventSeverity, EventLogEntryType> SeverityToEntryType
            = new Dictionary<EventSeverity, EventLogEntryType>
            {
                { EventSeverity.Critical, EventLogEntryType.Error },
                { EventSeverity.Error, EventLogEntryType.Error },
                { EventSeverity.Warning, EventLogEntryType.Warning },
                { EventSeverity.Information, EventLogEntryType.Information },
                { EventSeverity.Verbose, EventLogEntryType.Information }
            };

        #endregion
    }
}
