/*
 * Adds an ILogger overload that writes with Constants.DefaultEventId when no event id is given.
 */
#region Using Directives

#endregion

namespace Enterprise.Common.Logging
{
    public static class LoggerExtensions
    {
        #region Implementation of ILogger

        public static void Write(this ILogger logger, string message, EventSeverity eventSeverity, string category)
        {
            logger.Write(message, eventSeverity, category, Constants.DefaultEventId);
        }

        #endregion
    }

}
