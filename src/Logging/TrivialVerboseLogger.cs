/*
 * Verbose logger that always writes: WouldWriteNow is always true, and each Write calls
 * messageCreator at once and logs its text at Verbose severity.
 */
#region Using Directives

using System;

#endregion


namespace Enterprise.Common.Logging
{
    public sealed class TrivialVerboseLogger : IVerboseLogger
    {
        #region Constructor

        public TrivialVerboseLogger(IComponentLogger logger)
        {
            _logger = logger;
        }

        #endregion

        #region Implementation of IVerboseLogger

        public bool WouldWriteNow { get { return true; } }

        public void Write(Func<string> messageCreator)
        {
            _logger.Write(EventSeverity.Verbose, messageCreator());
        }

        #endregion

        #region Data

        private readonly IComponentLogger _logger;

        #endregion
    }
}
