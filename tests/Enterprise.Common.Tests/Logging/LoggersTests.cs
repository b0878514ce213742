/*
 * Tests the logger wrappers and logging utilities against the recording fakes. Covered are
 * switching between a fallback and a full logger, the verbose and untyped wrappers,
 * object-to-string converters, header aggregation, the mapping of interop severities, and
 * resolving the log folder from a placeholder path or from the registry.
 */
using System;
using System.IO;
using Enterprise.Common.Helpers;
using Enterprise.Common.Logging;
using Microsoft.Win32;
using Xunit;
using InteropSeverity = Enterprise.Common.Interop.Interfaces.EventSeverity;

namespace Enterprise.Common.Tests.Logging
{
    public class LoggersTests
    {
        [Fact]
        public void SwappableLogger_WritesToFallback_ThenToFullblown_AndBackWhenItIsDisposed()
        {
            var fallback = new RecordingLogger();
            var fullblown = new RecordingLogger();
            var logger = new SwappableLogger(fallback);

            // Each write passes event id 0 to the inner logger, as the expected lines show.
            logger.Write("first", EventSeverity.Information, "Cat");
            logger.SetFullblownImplementation(fullblown);
            logger.Write("second", EventSeverity.Information, "Cat");
            fullblown.IsDisposed = true;
            // The full logger now throws ObjectDisposedException, so this write goes to the
            // fallback instead.
            logger.Write("third", EventSeverity.Information, "Cat");

            // A full implementation can be set once, and a second attempt throws even after the
            // first one has died.
            Assert.Throws<InvalidOperationException>(() => logger.SetFullblownImplementation(new RecordingLogger()));
            Assert.Equal(new[] { "Cat/Information/0: first", "Cat/Information/0: third" }, fallback.Lines);
            Assert.Equal(new[] { "Cat/Information/0: second" }, fullblown.Lines);
        }

        [Fact]
        public void TrivialVerboseLogger_WritesVerboseMessages()
        {
            var log = new RecordingComponentLogger<TestEvent>();

            // The message is built by a delegate and written at Verbose severity.
            new TrivialVerboseLogger(log).Write(() => "details");
            Assert.Equal(new[] { "Verbose: details" }, log.Lines);
        }

        [Fact]
        public void UntypedWrapper_WritesTypedEventsWithItsSeverity()
        {
            var log = new RecordingComponentLogger<TestEvent>();
            var logger = new ComponentLoggerUntypedWrapper<TestEvent>(log, EventSeverity.Warning);

            logger.Write("message", TestEvent.Started);
            logger.Write(EventSeverity.Error, "untyped");

            // Typed writes get the severity given at construction, Warning here. Untyped writes
            // keep their own severity.
            Assert.Equal(new[] { "Warning: Started: message", "Error: untyped" }, log.Lines);
        }

        [Fact]
        public void Converters_TurnObjectsIntoStrings()
        {
            // Shows the count and then the elements in parentheses, separated by commas.
            Assert.Equal("Enumerable: Count = 2, Elements = ( 1, 2 )", new EnumerableToStringConverter().Handle(new[] { 1, 2 }));
            Assert.Equal("text", new TrivialObjectToStringConverter().Handle("text"));
        }

        [Fact]
        public void LogHeadersAggregator_PutsEachHeaderOnItsLine()
        {
            // Each header, the last one included, is followed by Environment.NewLine.
            Assert.Equal("a" + Environment.NewLine + "1" + Environment.NewLine, new LogHeadersAggregator(new object[] { "a", 1 }).ToString());
        }

        [Fact]
        public void InteropLoggerAdapter_MapsSeverities_AndRejectsUnknownOnes()
        {
            var log = new RecordingComponentLogger<TestEvent>();
            var adapter = new InteropLoggerAdapterForComponentLogger(log);

            adapter.Write(InteropSeverity.Error, "e");
            adapter.Write(InteropSeverity.Warning, "w");

            // Interop severities map one step up: Error becomes Critical and Warning becomes
            // Error.
            Assert.Equal(new[] { "Critical: e", "Error: w" }, log.Lines);
            // A value outside the interop enum throws instead of being mapped to a default.
            Assert.Throws<ArgumentOutOfRangeException>(() => adapter.Write((InteropSeverity)42, "x"));
        }

        [Fact]
        public void LoggingUtils_InjectsTheProgramFolder_AndNormalizesThePath()
        {
            // The placeholder is replaced with the installation path, doubled backslashes
            // collapse, and the trailing backslash is dropped.
            Assert.Equal(@"C:\Program\logs", LoggingUtils.InjectInstallationPathPlaceholder(@"%Program Folder%\\logs\\", @"C:\Program"));
            // The leading double backslash of a network path survives, while the doubled one
            // inside collapses.
            Assert.Equal(@"\\server\share\logs", LoggingUtils.InjectInstallationPathPlaceholder(@"\\server\\share\logs\", @"C:\Program"));
        }

        [Fact]
        public void LoggingUtils_ReadsTheLogFolderFromRegistry_OrUsesTheDefault()
        {
            // On Mono with no registry path set, the registry is pointed at a temp folder so the
            // writes below have somewhere to go.
            if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null && Type.GetType("Mono.Runtime") != null)
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "Enterprise.Common.Tests.Registry"));
            var productKey = @"SOFTWARE\Enterprise.Common.Tests\" + Guid.NewGuid().ToString("N");

            // With no registry key, the default is the logs folder under the installation path.
            Assert.Equal(@"C:\Program\logs", LoggingUtils.GetLogFolderFromRegistry(productKey, @"C:\Program"));

            // The value is written in the 32-bit view of LocalMachine, which is the view the
            // lookup reads.
            using (var key = RegistryHelper.LocalMachine32.CreateSubKey(productKey))
                key.SetValue("LogsFolderPath", @"%Program Folder%\custom\");
            try
            {
                Assert.Equal(@"C:\Program\custom", LoggingUtils.GetLogFolderFromRegistry(productKey, @"C:\Program"));
            }
            finally
            {
                // Removes the random key even if the assertion fails, so no state is left for
                // later runs.
                RegistryHelper.LocalMachine32.DeleteSubKeyTree(productKey);
            }
        }
    }
}
