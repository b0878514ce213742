namespace Enterprise.Common.Logging
{
    /// <summary>
    /// Severity of a logged event; the lower the value, the more severe the event.
    /// </summary>
    public enum EventSeverity
    {
        /// <summary>
        /// Code relies on this order: Min over severities picks the most severe one.
        /// </summary>
        Critical = 1,
        Error = 2,
        Warning = 3,
        Information = 4,
        Verbose = 5
    }
}
