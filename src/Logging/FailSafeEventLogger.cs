using System;
using System.Diagnostics;

namespace Enterprise.Common.Logging
{
    /// <summary>
    /// Writes messages to an event log under the given source; the source is created when missing.
    /// Never throws: a message that cannot be written is lost.
    /// </summary>
    public sealed class FailSafeEventLogger : IDisposable
    {
        private readonly string _eventLogName;
        private readonly string _sourceName;
        private readonly object _syncRoot = new object();
        private EventLog _eventLog;
        private bool _isDisposed;

        public FailSafeEventLogger(string eventLogName, string sourceName)
        {
            _eventLogName = eventLogName;
            _sourceName = sourceName;
        }

        public void WriteMessage(string message, EventSeverity severity)
        {
            // Exceptions that IsCriticalException reports still escape; all others are swallowed.
            try
            {
                // The lock also stops Dispose from freeing the log while a write is using it.
                lock (_syncRoot)
                {
                    // Writes after Dispose are dropped silently.
                    if (_isDisposed)
                        return;

                    GetEventLog().WriteMessage(message, severity);
                }
            }
            catch (Exception exception) when (!exception.IsCriticalException())
            {
                // The event log is the last resort: nothing is left to report the failure to.
            }
        }

        public void Dispose()
        {
            lock (_syncRoot)
            {
                _isDisposed = true;
                _eventLog?.Dispose();
                _eventLog = null;
            }
        }

        private EventLog GetEventLog()
        {
            // Created lazily, so if opening the log or creating the source fails, the next write
            // tries again.
            if (_eventLog != null)
                return _eventLog;

            // Creating a source usually needs administrative rights; a failure here loses only
            // this message.
            if (!EventLog.SourceExists(_sourceName))
                EventLog.CreateEventSource(_sourceName, _eventLogName);

            // Cached only once it is fully created.
            return _eventLog = new EventLog(_eventLogName) { Source = _sourceName };
        }
    }
}
