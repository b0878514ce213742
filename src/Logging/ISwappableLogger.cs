using System;

namespace Enterprise.Common.Logging
{
    /// <summary>
    /// A logger that writes to a fallback logger until the full-blown one is handed in.
    /// </summary>
    public interface ISwappableLogger : ILogger, IDisposable
    {
        /// <summary>
        /// Can be handed in only once; SwappableLogger throws on a second call.
        /// </summary>
        void SetFullblownImplementation(ILogger logger);
    }
}
