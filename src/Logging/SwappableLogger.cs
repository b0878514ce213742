/*
 * A three-state logger switch. Writes read the volatile state without locking and go to the
 * fallback logger until SetFullblownImplementation has been called once, and to the full-blown
 * logger after that. SetFullblownImplementation is serialized by a lock and refuses a second call
 * or a call after Dispose. Dispose only moves the state, so later writes return to the fallback
 * logger.
 */
#region Using Directives

using System;
using Enterprise.Common.Patterns;
using Enterprise.Common.Threading;

#endregion

namespace Enterprise.Common.Logging
{
    /// <summary>
    /// Wraps an instance of <see cref="ILogger"/> allowing to swap it at runtime. 
    /// Initially it writes to the specified fallback logger.
    /// Call <see cref="SetFullblownImplementation"/> method to change it.
    /// </summary>
    [Concurrent]
    public sealed class SwappableLogger
        : ISwappableLogger
    {
        private enum State
        {
            Initial,
            Fullblown,
            Disposed
        }

        #region Constructor

        public SwappableLogger(ILogger logger)
        {
            _fallbackLogger = logger;
        }

        #endregion

        #region Implementation of IDisposable

        public void Dispose()
        {
            // Neither wrapped logger is disposed here.
            _state = State.Disposed;
        }

        #endregion

        #region Implementation of ILogger

        public void Write(string message, EventSeverity eventType, string category, int eventId)
        {
            switch (_state)
            {
                case State.Initial:
                case State.Disposed:
                    _fallbackLogger.Write(message, eventType, category, eventId);
                    break;
                case State.Fullblown:
                    try
                    {
                        _fullblownLogger.Write(message, eventType, category, eventId);
                    }
                    catch (ObjectDisposedException)
                    {
                        _fallbackLogger.Write(message, eventType, category, eventId);
                    }
                    break;
                default:
                    throw new InvalidEnumValueException(_state);
            }
        }


        #endregion

        #region Implementation of ISwappableLogger

        public void SetFullblownImplementation(ILogger logger)
        {
            // The lock only orders calls to this method against each other; Write and Dispose do
            // not take it.
            lock (_syncRoot)
            {
                switch (_state)
                {
                    default:
                        return;
                    case State.Initial:
                        // The logger is stored before the volatile state write, so a writer that
                        // sees Fullblown also sees this logger.
                        _fullblownLogger = logger;
                        _state = State.Fullblown;
                        break;
                    case State.Fullblown:
                        throw new InvalidOperationException("already provided fullblown implementation");
                    case State.Disposed:
                        throw new ObjectDisposedException(GetType().ToString());
                }
            }
        }

        #endregion

        #region Data

        private ILogger _fullblownLogger;
        /// <summary>
        /// Starts as Initial, the enum's default value.
        /// </summary>
        private volatile State _state;
        private readonly object _syncRoot = new object();
        private readonly ILogger _fallbackLogger;

        #endregion
    }
}
