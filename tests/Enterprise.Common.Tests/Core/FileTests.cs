/*
 * Tests file helpers: a temp-folder manager that marks its folder with an ".inuse" file and
 * removes unmarked ones, temporary file holders and collectors, a path resolver, readers of
 * ".enabler" files beside the assembly, and stream extensions. Each test works under a GUID-named
 * folder in the temp path, which Dispose deletes afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Enterprise.Common.Services;
using Enterprise.Common.Threading;
using Enterprise.Common.Utilities;
using Xunit;

namespace Enterprise.Common.Tests.Core
{
    public class FileTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own GUID and never
        /// shares a folder.
        /// </summary>
        private readonly string _baseFolder = Path.Combine(Path.GetTempPath(), "ec-tests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_baseFolder))
            {
                Directory.Delete(_baseFolder, true);
            }
        }

        [Fact]
        public void TempFoldersManager_CreatesMarkedFolderAndCleansOldOnes()
        {
            // The managers must not schedule delayed jobs here; any attempt throws.
            var jobs = new NoJobsExpected();
            var oldFolder = Directory.CreateDirectory(Path.Combine(_baseFolder, "old")).FullName;
            File.WriteAllText(Path.Combine(oldFolder, "file.tmp"), "x");
            // The old folder has a marker, but no process holds it open, so the new manager
            // deletes both the folder and its marker.
            File.WriteAllText(oldFolder + ".inuse", "");

            using (var inUse = new TempFoldersManager(_baseFolder, new ListLogger(), jobs))
            {
                Assert.True(Directory.Exists(inUse.TempFolderPath));
                Assert.True(File.Exists(inUse.TempFolderPath + ".inuse"));
                Assert.False(Directory.Exists(oldFolder));
                Assert.False(File.Exists(oldFolder + ".inuse"));

                // A second manager leaves the folder of the first alone: its marker is held open.
                using (var second = new TempFoldersManager(_baseFolder, new ListLogger(), jobs))
                {
                    Assert.True(Directory.Exists(inUse.TempFolderPath));
                    // The second manager gets a folder of its own.
                    Assert.NotEqual(inUse.TempFolderPath, second.TempFolderPath);
                }
            }
        }

        [Fact]
        public void TempFileHolder_CreatesAndDeletesItsFile()
        {
            Directory.CreateDirectory(_baseFolder);
            string fileName;
            using (var holder = new TempFileHolder(_baseFolder, ".dat"))
            {
                fileName = holder.Filename;
                Assert.EndsWith(".dat", fileName);
                // The byte written through OpenStream shows as a file length of 1 once the stream
                // is closed.
                using (var stream = holder.OpenStream())
                {
                    stream.WriteByte(1);
                }
                Assert.Equal(1, new FileInfo(fileName).Length);
            }
            // Disposing the holder deletes its file.
            Assert.False(File.Exists(fileName));

            // The parameterless holder creates its file at once in the system temp folder.
            using (var holder = new TempFileHolder())
            {
                Assert.True(File.Exists(holder.Filename));
                // GetTempPath ends with a separator that GetDirectoryName drops. Trimming '/'
                // makes the two comparable where '/' is the separator.
                Assert.Equal(Path.GetTempPath().TrimEnd('/'), Path.GetDirectoryName(holder.Filename));
            }
        }

        [Fact]
        public void TempFilesCollector_DeletesTheCollectedFilesThatExist()
        {
            Directory.CreateDirectory(_baseFolder);
            var file = Path.Combine(_baseFolder, "a.tmp");
            File.WriteAllText(file, "a");
            var logger = new ListLogger();

            using (var collector = new TempFilesCollector(logger))
            {
                collector.Add(file);
                // A path that does not exist is accepted and skipped without logging an error, as
                // the empty Messages shows.
                collector.Add(Path.Combine(_baseFolder, "missing.tmp"));
            }
            Assert.False(File.Exists(file));
            Assert.Empty(logger.Messages);
        }

        [Fact]
        public void PathResolver_ResolvesAgainstItsReferencePath()
        {
            var resolver = new PathResolver("/opt/product");
            // A relative path is combined with the reference path, and null throws
            // ArgumentNullException.
            Assert.Equal(Path.Combine("/opt/product", "bin/a.dll"), resolver.Resolve("bin/a.dll"));
            Assert.Throws<ArgumentNullException>(() => resolver.Resolve(null));
        }

        [Fact]
        public void SpecialBehaviour_ReadsEnablerFilesBesideTheAssembly()
        {
            // The enabler files are written beside the assembly that holds the checker, which is
            // where it reads them. They are deleted in finally, so other tests do not see them.
            var directory = Path.GetDirectoryName(typeof(SpecialBehaviourFileExistsChecker).Assembly.Location);
            var timeoutEnabler = Path.Combine(directory, "keyword_timeout.enabler");
            var intFile = Path.Combine(directory, "test_int.enabler");
            File.WriteAllText(timeoutEnabler, "00:00:05");
            File.WriteAllText(intFile, "42");
            try
            {
                Assert.True(SpecialBehaviourFileExistsChecker.DoesFileExistInProductBinaryDirectory("test_int.enabler"));
                Assert.Equal(42, SpecialBehaviourFileExistsChecker.GetIntOrDefault("test_int.enabler", 1));
                // A missing file yields the given default, for both integer and text reads.
                Assert.Equal(7, SpecialBehaviourFileExistsChecker.GetIntOrDefault("absent.enabler", 7));
                Assert.Equal("dflt", SpecialBehaviourFileExistsChecker.GetSpecialBehaviourFileContentOrDefault("absent.enabler", "dflt"));

                Assert.True(SpecialBehaviourInfoProvider.IsKeywordTimeoutOverriden());
                // The file's text "00:00:05" comes back as a five-second timeout.
                Assert.Equal(TimeSpan.FromSeconds(5), SpecialBehaviourInfoProvider.KeywordTimeout());
                // No enabler files were written for these two settings, so both read false.
                Assert.False(SpecialBehaviourInfoProvider.IsKsnDiscoveryOff());
                Assert.False(SpecialBehaviourInfoProvider.IsKasUrlParserDisabled);
            }
            finally
            {
                File.Delete(timeoutEnabler);
                File.Delete(intFile);
            }
        }

        [Fact]
        public void StreamExtensions_CarryReadAndConvert()
        {
            var source = new MemoryStream(Enumerable.Range(0, 10000).Select(i => (byte)i).ToArray());
            var destination = new MemoryStream();
            // The copy runs in 1000-byte chunks, and all 10000 bytes arrive in order.
            source.CarryAll(destination, 1000);
            Assert.Equal(source.ToArray(), destination.ToArray());

            source.Position = 0;
            var progress = new List<long>();
            // The callback gets the running byte count after each 1000-byte chunk and stops the
            // copy by returning true at 3000. So it is called three times, and StoppableCarryAll
            // returns false for a copy that did not finish.
            Assert.False(source.StoppableCarryAll(new MemoryStream(), count => { progress.Add(count); return count >= 3000; }, 1000));
            Assert.Equal(new long[] { 1000, 2000, 3000 }, progress);

            // ReadBlock returns exactly the count asked for, and throws ContractViolationException
            // with the count in its message when the stream ends first.
            Assert.Equal(new byte[] { 1, 2 }, new MemoryStream(new byte[] { 1, 2, 3 }).ReadBlock(2));
            var error = Assert.Throws<ContractViolationException>(() => new MemoryStream(new byte[] { 1 }).ReadBlock(2));
            Assert.Equal("Stream does not contain 2 bytes of data.", error.Message);

            // Cyrillic text checks that the conversion round-trips non-ASCII characters as UTF-8.
            var stream = "текст".ConvertToStream();
            Assert.Equal("текст", stream.ConvertToString(Encoding.UTF8));
            // ConvertToString has read the stream to its end; this call comes before the stream is
            // read again as an array.
            stream.SetStreamToProcessingSuitableState();
            Assert.Equal(Encoding.UTF8.GetBytes("текст"), stream.ConvertToArray());
        }

        /// <summary>An executer for managers that must not schedule anything.</summary>
        private sealed class NoJobsExpected : IDelayedJobExecuter
        {
            /// <summary>
            /// Any attempt to schedule a job fails the test.
            /// </summary>
            public ICancelableDelayedJob AddDelayedJob(TimeSpan delay, Action action) => throw new InvalidOperationException("No job expected.");
            public void Dispose() { }
        }
    }
}
