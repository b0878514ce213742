using System;
using System.IO;
using System.Reflection;

namespace Enterprise.Common.Helpers
{
	public static class PathHelper
	{
		/// <summary>
		/// Opens the file exclusively (deleting it stays allowed) and runs <paramref name="onFileLocked"/> while holding it;
		/// runs <paramref name="onAcquireFileLockFailed"/> when someone else holds it and <paramref name="onFileNotFound"/> when it is missing.
		/// </summary>
		public static void TryExecuteUnderFileLock(string filePath, Action onFileLocked, Action onAcquireFileLockFailed, Action onFileNotFound)
		{
			FileStream fileLock;
			try
			{
				fileLock = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.Delete);
			}
			catch (FileNotFoundException)
			{
				onFileNotFound();
				return;
			}
			catch (DirectoryNotFoundException)
			{
				onFileNotFound();
				return;
			}
			catch (IOException)
			{
				onAcquireFileLockFailed();
				return;
			}
			catch (UnauthorizedAccessException)
			{
				onAcquireFileLockFailed();
				return;
			}

			using (fileLock)
			{
				onFileLocked();
			}
		}

		public static void EnsureDirectoryExists(string directoryPath)
		{
			Directory.CreateDirectory(directoryPath);
		}

		public static string GenerateTempFilePath(string fileExtension)
		{
			return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + fileExtension);
		}

		public static void CreateEmptyFile(string filePath)
		{
			File.Create(filePath).Dispose();
		}

		/// <summary>
		/// The directory of the product's binaries (where this assembly lies).
		/// </summary>
		public static string GetExecutingAssemblyDirectoryName()
		{
			return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
		}
	}
}
