namespace Enterprise.Common.Logging
{
    /// <summary>
    /// Writes a message of a category with its severity and event id.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// eventType is an EventSeverity, not an event kind, despite its name.
        /// </summary>
        void Write(string message, EventSeverity eventType, string category, int eventId);
    }
}
