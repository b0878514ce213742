/*
 * Creates an empty file at a unique path on construction and deletes it on Dispose; streams from
 * OpenStream must be closed first, since they are opened without delete sharing and File.Delete
 * fails on such an open file.
 */
using System;
using System.IO;
using Enterprise.Common.Helpers;

namespace Enterprise.Common.Utilities
{
    /// <summary>
    /// A disposable object responsible to create and delete a temp file
    /// </summary>
    public sealed class TempFileHolder : IDisposable
    {
        public TempFileHolder()
        {
            Filename = PathHelper.GenerateTempFilePath(String.Empty);
            PathHelper.CreateEmptyFile(Filename);
        }

        public TempFileHolder(string folder, string fileExtension)
        {
            // The name is the GUID's 32 hex digits followed by the extension exactly as given, so
            // the dot must be part of fileExtension.
            Filename = Path.Combine(folder, Guid.NewGuid().ToString("N") + fileExtension);
            PathHelper.CreateEmptyFile(Filename);
        }

        public string Filename { get; private set; }

        public FileStream OpenStream()
        {
            return new FileStream(Filename, FileMode.Open, FileAccess.ReadWrite);
        }

        public void Dispose()
        {
            File.Delete(Filename);
        }
    }
}
