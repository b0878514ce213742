using System;
using System.IO;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Win32.SafeHandles;

namespace Enterprise.Common.Utilities
{
    [NullIsOkForMembers]
    public sealed class TemporaryDirectory : ITemporaryDirectory
    {
        #region Native methods

        private const uint GenericRead              = 0x80000000;
        private const uint FileShareRead            = 0x00000001;
        private const uint OpenExisting             = 3;
        private const uint FileFlagBackupSemantics  = 0x02000000;

        [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern SafeFileHandle CreateFile(
            string fileName,
            uint dwDesiredAccess,
            uint dwShareMode,
            IntPtr securityAttrsMustBeZero,
            uint dwCreationDisposition,
            uint dwFlagsAndAttributes,
            IntPtr templateFileMustBeZero);

        #endregion

        private bool _disposed;

        private readonly SafeFileHandle _fileHandle;

        /// <summary>
        /// Defaults to the current user's temp path.
        /// </summary>
        public TemporaryDirectory() : this(System.IO.Path.GetTempPath())
        {
        }

        public TemporaryDirectory(string baseTempPath)
        {
            // A random leaf name keeps instances sharing one base path from colliding.
            Path = System.IO.Path.Combine(baseTempPath, System.IO.Path.GetRandomFileName());
            Directory.CreateDirectory(Path);

            // create a file handle to the directory so that it's possible to determine
            // whether the directory is in use (in a case where the application crashes without
            // releasing handles to these temporary directories)

            _fileHandle = CreateFile(
                fileName:                     Path,
                dwDesiredAccess:              GenericRead, // request read access only
                dwShareMode:                  FileShareRead, // share read access only, disallow other requests
                securityAttrsMustBeZero:      IntPtr.Zero,
                dwCreationDisposition:        OpenExisting, // directory already exists
                dwFlagsAndAttributes:         FileFlagBackupSemantics, // required to open a handle to a directory
                templateFileMustBeZero:       IntPtr.Zero);
        }

        public string Path { get; private set; }
        
        /// <summary>
        /// Standard Dispose implementation.
        /// </summary>
        public void Dispose()
        {
            // Perform actual dispose operations.
            ReleaseResourcesOnDispose();
            GC.SuppressFinalize(this);
        }

        private void ReleaseResourcesOnDispose()
        {
            if (_disposed)
            {
                return;
            }

            // release the file handles to the directory

            if ((_fileHandle != null) && !_fileHandle.IsInvalid)
            {
                // Must come before Directory.Delete, because the share mode of this handle blocks
                // deleting the directory.
                _fileHandle.Dispose();
            }

            // cleanup the directory

            Directory.Delete(Path, true);

            // Set only after the delete succeeds, so a Dispose that threw can be retried;
            // disposing the handle again is harmless.
            _disposed = true;
        }
    }
}
