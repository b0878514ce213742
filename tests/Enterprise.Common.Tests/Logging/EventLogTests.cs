/*
 * Tests writes to the system event log. The static constructor sets MONO_EVENTLOG_TYPE to a local
 * temp folder before any test runs, so under Mono the entries land in files there. Each test
 * creates random log and source names, so entries from other tests or runs never mix, and then
 * reads the entries back to check message and type.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Enterprise.Common.Logging;
using Xunit;

namespace Enterprise.Common.Tests.Logging
{
    public class EventLogTests
    {
        static EventLogTests()
        {
            var folder = Path.Combine(Path.GetTempPath(), "Enterprise.Common.Tests.EventLog");
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + folder);
        }

        /// <summary>
        /// "T" plus 12 hex digits gives a short name that starts with a letter and is unique for
        /// each call.
        /// </summary>
        private static string NewName() => "T" + Guid.NewGuid().ToString("N").Substring(0, 12);

        private static EventLogEntry[] ReadEntries(string logName)
        {
            using (var eventLog = new EventLog(logName))
                return eventLog.Entries.Cast<EventLogEntry>().ToArray();
        }

        [Fact]
        public void WriteMessage_CropsLongMessages()
        {
            string logName = NewName(), source = NewName();
            EventLog.CreateEventSource(source, logName);

            using (var eventLog = new EventLog(logName) { Source = source })
                eventLog.WriteMessage(new string('x', 40000), EventSeverity.Critical);

            var entry = Assert.Single(ReadEntries(logName));
            // A 40000-character message is cropped to 30000 characters.
            Assert.Equal(30000, entry.Message.Length);
            // Critical severity is written as an Error entry.
            Assert.Equal(EventLogEntryType.Error, entry.EntryType);
        }

        [Fact]
        public void StartupEmergencyLogger_SkipsVerbose_AndWritesTheRestToTheEventLog()
        {
            var logName = NewName();
            var logger = StartupEmergencyLogger.CreateDefault(NewName(), logName);
            // The verbose write leaves no entry, so the single entry below belongs to the warning.
            logger.Write(EventSeverity.Verbose, "skipped");
            logger.Write(EventSeverity.Warning, "written");
            // Disposing before reading makes the logger finish its writes.
            logger.Dispose();

            var entry = Assert.Single(ReadEntries(logName));
            // The message is prefixed with a "Kernel" line before the text.
            Assert.Equal("Kernel" + Environment.NewLine + "written", entry.Message);
            Assert.Equal(EventLogEntryType.Warning, entry.EntryType);
        }
    }
}
