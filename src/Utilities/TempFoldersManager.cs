/*
 * Gives each instance its own randomly named subfolder of a base folder and removes subfolders
 * left behind by instances that are gone. Each folder has a sibling marker, the folder name plus
 * .inuse, held open exclusively for the owner's lifetime; cleanup deletes a folder only when its
 * marker can be locked or is missing. The constructor cleans up first, then creates its own marker
 * and folder. Cleanup that hits locked files is retried by a periodic job, which Dispose cancels
 * before releasing the marker.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Enterprise.Common.Collections;
using Enterprise.Common.Helpers;
using Enterprise.Common.Logging;
using Enterprise.Common.Threading;
using JetBrains.Annotations;

namespace Enterprise.Common.Utilities
{
    /// <summary>
    /// Creates & performs cleanup of temp folders. 
    /// </summary>
    [NullIsOkForMembers]
    public class TempFoldersManager : IDisposable
    {
        private const string InUseMarkerExtension = ".inuse";
        private readonly IComponentLogger _logger;
        private readonly IDelayedJobExecuter _jobExecuter;
        /// <summary>
        /// Starts as the empty job so Dispose can cancel it even when no retry job was ever
        /// scheduled.
        /// </summary>
        private ICancelableDelayedJob _cancelableDelayedJob = EmptyCancelableDelayedJob.Instance;
        /// <summary>
        /// Held open with FileShare.None until Dispose; while it is open, no other cleanup can lock
        /// this instance's marker.
        /// </summary>
        private FileStream _inUseMarkerFile;
        private readonly String _baseFolderPath;

        /// <summary>
        /// Local temp directory. Created on ctor. Cleared automatically.
        /// </summary>
        public string TempFolderPath { get; private set; }

        public TempFoldersManager([NotNull] String baseFolderPath, IComponentLogger logger, IDelayedJobExecuter jobExecuter)
        {
            _baseFolderPath = baseFolderPath;
            _logger = logger;
            _jobExecuter = jobExecuter;

            var uniqueLeafFolderName = Path.GetRandomFileName();
            TempFolderPath = Path.Combine(_baseFolderPath, uniqueLeafFolderName);

            // Runs before the new folder exists, so the listing of subfolders cannot include this
            // instance's own folder.
            CleanupOldTempFolders();
            PrepareNewTempFolder(uniqueLeafFolderName);
        }

        /// <summary>
        /// Cancelling first stops a pending retry; disposing the marker then lets a later instance
        /// treat this folder as abandoned and delete it.
        /// </summary>
        public void Dispose()
        {
            _cancelableDelayedJob.Cancel();
            _inUseMarkerFile.Dispose();
        }

        private void PrepareNewTempFolder(String uniqueLeafFolderName)
        {
            // ensure the base folder exists
            PathHelper.EnsureDirectoryExists(_baseFolderPath);

            // create a temp base marker - check this to determine whether the folder is in use
            var inuseFilePath = Path.Combine(_baseFolderPath, uniqueLeafFolderName + InUseMarkerExtension);
            // The marker stream is opened before InitializeWith runs the folder creation, so a
            // cleanup that sees the new folder already finds its marker held; FileMode.CreateNew
            // throws if the marker path already exists.
            _inUseMarkerFile =
                new FileStream(inuseFilePath, FileMode.CreateNew, FileAccess.Write, FileShare.None)
                    .InitializeWith(() => Directory.CreateDirectory(TempFolderPath));
        }

        private void CleanupOldTempFolders()
        {
            var foldersToCleanup = GetFoldersToCleanup();

            if (!foldersToCleanup.Any())
            {
                return;
            }

            _logger.WriteVerbose(
                "Will try to clean up old temp folders: {0}".FormatInvariant(foldersToCleanup.JoinToString("; ")));

            // Background retries are started only when the first pass reported a blocked file.
            if (TryCleanupFoldersSynchronously(foldersToCleanup))
            {
                LogSucceededCleanupAttempt();
                return;
            }

            CleanupFoldersAsynchronously(foldersToCleanup);
        }

        private bool TryCleanupFoldersSynchronously(IEnumerable<string> foldersToCleanup)
        {
            var cleanupAttemptSucceeded = true;

            // Failure is recorded only when the wrapper invokes the blocked-file callback, which
            // also logs the full exception text.
            ExceptionHandling.SafeHandleFileBlockedError(
                () => CleanupFolders(foldersToCleanup),
                exception =>
                {
                    cleanupAttemptSucceeded = false;

                    LogFailedCleanupAttempt(exception.ToString());
                });

            return cleanupAttemptSucceeded;
        }

        private void CleanupFoldersAsynchronously(IEnumerable<string> foldersToCleanup)
        {
            // wait for file handles whose files we want to cleanup to be released for some time
            var attemptCount = 10;

            // Runs every 30 seconds over the same folder list; folders already gone are skipped by
            // CleanupFolderIfNecessary. Trace: failed passes see attemptCount 10 down to 1 and are
            // logged, the eleventh failure sees 0, cancels the job and throws.
            _cancelableDelayedJob = _jobExecuter.StartPeriodicJob(TimeSpan.FromSeconds(30), canceller =>
            {
                var cleanupAttemptSucceeded = true;
                var errorMessage = String.Empty;
                
                ExceptionHandling.SafeHandleFileBlockedError(
                    () => CleanupFolders(foldersToCleanup),
                    exception =>
                    {
                        if (attemptCount-- <= 0)
                        {
                            canceller.Cancel();

                            throw new InvalidOperationException("Failed to clean up old temp folders.", exception);
                        }

                        cleanupAttemptSucceeded = false;

                        errorMessage = exception.Message;
                    });

                if (cleanupAttemptSucceeded)
                {
                    // Cancelling stops further runs once a pass completes without a blocked file.
                    canceller.Cancel();

                    LogSucceededCleanupAttempt();

                    return;
                }

                LogFailedCleanupAttempt(errorMessage);
            });
        }

        private void LogSucceededCleanupAttempt()
        {
            _logger.WriteVerbose("Old temp files were cleaned up successfully.");
        }

        private void LogFailedCleanupAttempt(string errorMessage)
        {
            _logger.WriteVerbose("Cannot clean up old temp files because some of them are in use. Message from the system: {0}".FormatInvariant(errorMessage));
        }

        private void CleanupFolders([NotNull] IEnumerable<String> folderPaths)
        {
            // handle locked file error, which happens if a file in one of the folders is locked
            ExceptionHandling.SafeHandleFileBlockedError(
                action: () => CleanupFoldersImplementation(folderPaths, CleanupFolder),
                onFileInUseIOException: exception =>
                {
                    // the exception implies at least one file is locked, so the folders are cleaned
                    // in a more durable way that skips locked files, and the error is reported afterwards.

                    CleanupFoldersImplementation(folderPaths, CleanupFolderIgnoringLockedFiles);
                    // Rethrowing after the lenient pass lets callers see that some files stayed
                    // locked, which is what makes the constructor schedule the retry job.
                    throw exception;
                });
        }

        private void CleanupFoldersImplementation(IEnumerable<String> folderPaths, Action<String> cleanupFolder)
        {
            try
            {
                // Each folder is deleted only if its marker shows no live owner.
                folderPaths.ForEach(folderPath => CleanupFolderIfNecessary(folderPath, cleanupFolder));
            }
            catch (Exception ex)
            {
                // ignore file not found or directory not found because
                // the folder that we are trying to cleanup could have been deleted by someone else
                if (ex is DirectoryNotFoundException || ex is FileNotFoundException)
                {
                    // Another process may have removed the folder between listing and deletion, so
                    // missing paths are logged instead of reported as failures.
                    _logger.WriteVerbose("Ignoring the exception: {0}".FormatWith(ex));
                    return;
                }

                throw;
            }
        }

        private static void CleanupFolder([NotNull] String folderPath)
        {
            Directory.Delete(folderPath, true);
        }

        private static void CleanupFolderIgnoringLockedFiles([NotNull] String folderPath)
        {
            // Runs the recursive delete under the blocked-file ignoring helper so this pass can go
            // on past locked files.
            ExceptionHandling.IgnoreFileBlockedError(
                action: () => CleanupFolder(folderPath));
        }

        private List<String> GetFoldersToCleanup()
        {
            var foldersToCleanup = new List<String>();

            if (Directory.Exists(_baseFolderPath))
            {
                // Lists every subfolder, including ones owned by running instances; the marker
                // check decides which are removed.
                foldersToCleanup.AddRange(Directory.GetDirectories(_baseFolderPath));
            }

            return foldersToCleanup;
        }

        private void CleanupFolderIfNecessary([NotNull] String folderPath, Action<String> cleanupFolder)
        {
            // cannot cleanup if the folder does not exist
            if (!Directory.Exists(folderPath))
            {
                return;
            }

            // create the path to the in use marker
            var inUseFileMarkerPath = folderPath.TrimEnd(new[] { '\\', '/' }) + InUseMarkerExtension;
            // try and open the lock file
            PathHelper.TryExecuteUnderFileLock(inUseFileMarkerPath,
                onFileLocked: () =>
                {
                    // The marker is deleted before the folder; a failure to delete it is only
                    // logged, and the folder is still removed.
                    ExceptionHandling.SafeHandleFileBlockedError(
                        () => File.Delete(inUseFileMarkerPath),
                        exception => _logger.WriteVerbose("Failed to delete inuse marker: {0}".FormatWith(exception)));

                    cleanupFolder(folderPath);
                },
                onAcquireFileLockFailed: () =>
                {
                    // The marker is held by a live owner, so the folder is left in place.
                    _logger.WriteVerbose("Failed to acquire lock for path: " + folderPath);
                },
                onFileNotFound: () => cleanupFolder(folderPath));
        }
    }
}
