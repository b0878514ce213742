/*
 * Logging fakes. Two recorders turn each write into one formatted string, so tests compare lines.
 * The untyped recorder can be flagged disposed, after which it throws like a dead logger. A clock
 * returns a settable UTC time, starting at the start of 2024.
 */
using System;
using System.Collections.Generic;
using Enterprise.Common.Logging;

namespace Enterprise.Common.Tests.Logging
{
    internal enum TestEvent
    {
        Started
    }

    internal sealed class RecordingComponentLogger<T> : IComponentLogger<T> where T : struct
    {
        public readonly List<string> Lines = new List<string>();

        public void Write(EventSeverity severity, string eventMessage) => Lines.Add($"{severity}: {eventMessage}");

        public void Write(string eventMessage, T eventType) => Lines.Add($"{eventType}: {eventMessage}");
    }

    internal sealed class RecordingLogger : ILogger
    {
        public readonly List<string> Lines = new List<string>();
        /// <summary>
        /// Setting this makes the next Write throw ObjectDisposedException, which lets a wrapper's
        /// disposal handling be driven.
        /// </summary>
        public bool IsDisposed;

        public void Write(string message, EventSeverity eventType, string category, int eventId)
        {
            if (IsDisposed)
                throw new ObjectDisposedException(nameof(RecordingLogger));
            // The line records category, severity and event id, so tests also see defaults filled
            // in by callers.
            Lines.Add($"{category}/{eventType}/{eventId}: {message}");
        }
    }

    internal sealed class ManualTime : CurrentTimeProvider
    {
        public DateTime Now = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public override DateTime GetCurrentUtcTime() => Now;
    }
}
