using System;
using System.Linq;
using System.ServiceModel;
using Enterprise.Common.Aspects;
using Enterprise.Common.Logging;
using Xunit;

namespace Enterprise.Common.Tests.Core
{
    public class ComponentLoggerExtensionsTests
    {
        [ExceptionDefaultLoggingSettings(EventSeverity.Information, doLogOnlyMessage: true)]
        private sealed class QuietException : Exception
        {
            public QuietException(string message) : base(message) { }
        }

        [ExceptionDefaultLoggingSettings(EventSeverity.Warning)]
        private sealed class WarningException : Exception
        {
        }

        [Fact]
        public void WriteException_TakesSeverityFromTheExceptionsAttribute()
        {
            var logger = new ListLogger();

            logger.WriteException(new QuietException("only this"));
            logger.WriteException("context", new InvalidOperationException("plain"));

            Assert.Equal(new[] { EventSeverity.Information, EventSeverity.Error }, logger.Severities.ToArray());
            Assert.Equal("only this", logger.Messages[0]);
            Assert.StartsWith("context" + Environment.NewLine + "System.InvalidOperationException: plain", logger.Messages[1]);
        }

        [Fact]
        public void WriteException_UsesTheMostSevereAttributeOfAnAggregate()
        {
            var logger = new ListLogger();

            logger.WriteException(new AggregateException(new QuietException("a"), new WarningException()));
            logger.WriteException(new AggregateException(new QuietException("a"), new InvalidOperationException()));

            Assert.Equal(new[] { EventSeverity.Warning, EventSeverity.Error }, logger.Severities.ToArray());
            Assert.Contains("AggregateException", logger.Messages[0]);
        }

        [Fact]
        public void WriteException_WritesCommunicationFaultsAsWarnings()
        {
            var logger = new ListLogger();

            logger.WriteException(new CommunicationException("gone"));
            logger.WriteException(new FaultException("fault"));
            logger.WriteException(new ObjectDisposedException("MemoryPoolBlock"));
            logger.WriteException(new ObjectDisposedException("Other"));

            Assert.Equal(new[] { EventSeverity.Warning, EventSeverity.Warning, EventSeverity.Warning, EventSeverity.Error }, logger.Severities.ToArray());
        }

        [Fact]
        public void WriteMethods_WriteTheirSeverityAndTypedEvents()
        {
            var logger = new TypedListLogger();

            logger.WriteError(1);
            logger.WriteWarning("w");
            logger.WriteInformation(null);
            logger.WriteVerbose("v");
            logger.Write(EventSeverity.Critical, (object)"c");
            logger.Write(DayOfWeek.Monday);
            logger.WriteWithProcessIdPrefix(42, DayOfWeek.Friday);

            Assert.Equal(new[] { EventSeverity.Error, EventSeverity.Warning, EventSeverity.Information, EventSeverity.Verbose, EventSeverity.Critical }, logger.Severities.ToArray());
            Assert.Equal(new[] { "1", "w", "", "v", "c" }, logger.Messages.ToArray());
            Assert.Equal(new[] { ":Monday", "PID=42 Friday:Friday" }, logger.Events.ToArray());
        }

        private sealed class TypedListLogger : IComponentLogger<DayOfWeek>
        {
            private readonly ListLogger _untyped = new ListLogger();
            public readonly System.Collections.Generic.List<string> Events = new System.Collections.Generic.List<string>();
            public System.Collections.Generic.List<EventSeverity> Severities => _untyped.Severities;
            public System.Collections.Generic.List<string> Messages => _untyped.Messages;
            public void Write(EventSeverity severity, string eventMessage) => _untyped.Write(severity, eventMessage);
            public void Write(string eventMessage, DayOfWeek eventType) => Events.Add(eventMessage + ":" + eventType);
        }
    }
}
