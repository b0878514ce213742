using System;

namespace Enterprise.Common.Logging
{
    public interface IVerboseLogger
    {
        /// <summary>
        /// True when a verbose message written now would be logged.
        /// </summary>
        bool WouldWriteNow { get; }

        /// <summary>
        /// Takes a delegate so the message need only be built when written.
        /// </summary>
        void Write(Func<string> messageCreator);
    }
}
