namespace Enterprise.Common.Logging.Reactive
{
    /// <summary>
    /// Waits for reactive tests events.
    /// </summary>
    public interface IEventWaiter
    {
        /// <returns>false when no event matching the parameters came within their timeout</returns>
        bool WaitEvent(EventWaitingParameters parameters, out ReactiveTestsEvent receivedEvent);
    }
}
