namespace Enterprise.Common.Logging.Reactive
{
    /// <summary>
    /// Raises reactive tests events (to the tests waiting for them).
    /// </summary>
    public interface IEventRiser
    {
        /// <summary>
        /// Implementations may change the event; the execution-context decorator adds an attribute
        /// to it.
        /// </summary>
        void RiseEvent(ReactiveTestsEvent eventToRise);
    }
}
