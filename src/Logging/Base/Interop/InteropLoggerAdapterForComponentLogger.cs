/*
 * Lets code that logs through the interop logging interface write into an enterprise component
 * logger: each Write translates the interop severity and passes the unchanged message to the
 * wrapped logger.
 */
#region Using Directives

using System;
using Enterprise.Common.Interop.Interfaces;

#endregion

namespace Enterprise.Common.Logging
{
    public sealed class InteropLoggerAdapterForComponentLogger
        : IInteropLogger
    {
        #region Constructor

        public InteropLoggerAdapterForComponentLogger(IComponentLogger componentLogger)
        {
            _componentLogger = componentLogger;
        }

        #endregion

        #region Implementation of IInteropLogger<in EventSeverity>

        public void Write(Interop.Interfaces.EventSeverity severity, string eventMessage)
        {
            // The severity is mapped before the call, so an unmapped value throws and nothing is
            // written.
            _componentLogger.Write(MapInteropSeverityToEnterpriseSeverity(severity), eventMessage);
        }

        #endregion

        #region Utilities

        private static EventSeverity MapInteropSeverityToEnterpriseSeverity(Interop.Interfaces.EventSeverity severity)
        {
            // Error becomes Critical and Warning becomes Error, while Information and Verbose map
            // to their namesakes; any other value, such as a cast integer, throws
            // ArgumentOutOfRangeException.
            switch (severity)
            {
                case Interop.Interfaces.EventSeverity.Error:
                    return EventSeverity.Critical;
                case Interop.Interfaces.EventSeverity.Warning:
                    return EventSeverity.Error;
                case Interop.Interfaces.EventSeverity.Information:
                    return EventSeverity.Information;
                case Interop.Interfaces.EventSeverity.Verbose:
                    return EventSeverity.Verbose;
                default:
                    throw new ArgumentOutOfRangeException("severity");
            }
        }

        #endregion

        #region Data

        private readonly IComponentLogger _componentLogger;

        #endregion
    }
}
