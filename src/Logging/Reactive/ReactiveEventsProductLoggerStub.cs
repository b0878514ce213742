/*
 * Reactive events logger whose LogReactiveEvent ignores every event and argument.
 */
#region Using Directives

#endregion

namespace Enterprise.Common.Logging.Reactive
{
    public sealed class ReactiveEventsProductLoggerStub : IReactiveEventsProductLogger
    {
        #region Implementation of IReactiveEventsProductLogger

        public void LogReactiveEvent<T>(T eventType, string eventMessage = "", bool isEventsCountLimited = true) where T : struct
        {
        }

        #endregion
    }
}
