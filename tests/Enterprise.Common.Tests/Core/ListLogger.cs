using System.Collections.Generic;
using Enterprise.Common.Logging;

namespace Enterprise.Common.Tests.Core
{
    /// <summary>A logger that keeps what it is given, for the tests to read.</summary>
    internal sealed class ListLogger : IComponentLogger
    {
        public readonly List<string> Messages = new List<string>();
        public readonly List<EventSeverity> Severities = new List<EventSeverity>();

        public void Write(EventSeverity severity, string eventMessage)
        {
            // Both lists grow together, so entry i of Severities belongs to entry i of Messages.
            Severities.Add(severity);
            Messages.Add(eventMessage);
        }
    }
}
