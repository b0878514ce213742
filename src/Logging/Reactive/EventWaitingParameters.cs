/*
 * Serializable request for one event wait: the descriptors to match, the timeout, whether errors
 * are ignored, and a request id.
 */
#region Using Directives

using System;
using Enterprise.Common.Collections;

#endregion

namespace Enterprise.Common.Logging.Reactive
{
    [Serializable]
    public class EventWaitingParameters
    {
        #region Constructor

        /// <summary>
        /// Each instance made through this constructor gets a fresh Guid as its request id.
        /// </summary>
        public EventWaitingParameters(ReactiveTestsEventDescriptor[] eventDescriptors, TimeSpan timeout, bool ignoreErrors)
            : this(eventDescriptors, timeout, ignoreErrors, Guid.NewGuid())
        {
        }

        public EventWaitingParameters(ReactiveTestsEventDescriptor[] eventDescriptors, TimeSpan timeout, bool ignoreErrors, Guid eventWaitingRequestId)
        {
            // The id is stored before AdvancedGuard.CheckValuesNotNull checks the descriptor array
            // for null.
            EventWaitingRequestId = eventWaitingRequestId;
            AdvancedGuard.CheckValuesNotNull(new { eventDescriptors });
            EventDescriptors = eventDescriptors;
            Timeout = timeout;
            IgnoreErrors = ignoreErrors;
        }

        #endregion

        #region Properties

        public ReactiveTestsEventDescriptor[] EventDescriptors { get; set; }
        public TimeSpan Timeout { get; set; }
        public bool IgnoreErrors { get; set; }

        public Guid EventWaitingRequestId { get; private set; }

        #endregion

        #region Overrides of Object

        public override string ToString()
        {
            // The request id is left out, so two requests with equal descriptors, timeout and flag
            // print the same text.
            return string.Format("EventDescriptors: {0}, Timeout: {1}, IgnoreErrors: {2}", EventDescriptors.JoinToString(","), Timeout, IgnoreErrors);
        }

        #endregion
    }
}
