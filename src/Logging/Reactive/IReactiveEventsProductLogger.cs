namespace Enterprise.Common.Logging.Reactive
{
    /// <summary>
    /// Logs reactive tests events to the product log.
    /// </summary>
    public interface IReactiveEventsProductLogger
    {
        /// <param name="eventType">the event; its type names the event kind</param>
        /// <param name="eventMessage">an additional message, can be empty</param>
        /// <param name="isEventsCountLimited">true when the number of logged events of the kind is limited</param>
        void LogReactiveEvent<T>(T eventType, string eventMessage = "", bool isEventsCountLimited = true) where T : struct;
    }
}
