/*
 * Generates execution context names by appending an increasing number to a prefix, ECXT by
 * default.
 */
using System.Threading;

namespace Enterprise.Common.Logging.ExecutionContext
{
    public sealed class ExecutionContextNameGenerator : IExecutionContextNameGenerator
    {
        private readonly string _prefix;
        /// <summary>
        /// Static, so shared by all instances and prefixes: generators A and B called in turn give
        /// A1, then B2.
        /// </summary>
        private static long _lastExecutionContextId = 0;

        public ExecutionContextNameGenerator(string prefix = "ECXT")
        {
            _prefix = prefix;
        }

        public string GenerateContextName()
        {
            var id = Interlocked.Increment(ref _lastExecutionContextId);
            return _prefix + id;
        }
    }
}
