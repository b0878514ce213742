/*
 * Reads optional marker files from the directory that PathHelper.GetExecutingAssemblyDirectoryName
 * returns, yielding the default only when the file is absent. The typed getters parse the whole
 * file text. A file that is present but empty or malformed therefore throws FormatException
 * instead of falling back.
 */
using System;
using System.IO;
using Enterprise.Common.Helpers;

namespace Enterprise.Common
{
	public static class SpecialBehaviourFileExistsChecker
	{
		public static bool DoesFileExistInProductBinaryDirectory(string fileName)
		{
			return DoesFileExistInDirectory(PathHelper.GetExecutingAssemblyDirectoryName(), fileName);
		}

		public static TimeSpan GetTimeSpanOrDefault(string fileName, TimeSpan defaultValue)
		{
			if (!DoesFileExistInProductBinaryDirectory(fileName))
			{
				return defaultValue;
			}
			// TimeSpan.Parse accepts surrounding whitespace, so a file holding 00:00:05 followed
			// by a newline yields five seconds.
			return TimeSpan.Parse(GetFileContentInProductBinaryDirectory(fileName));
		}

		public static int GetIntOrDefault(string fileName, int defaultValue)
		{
			if (!DoesFileExistInProductBinaryDirectory(fileName))
			{
				return defaultValue;
			}
			return int.Parse(GetFileContentInProductBinaryDirectory(fileName));
		}

		public static string GetSpecialBehaviourFileContentOrDefault(string filename, string defaultValue)
		{
			if (!DoesFileExistInProductBinaryDirectory(filename))
			{
				return defaultValue;
			}
			// The raw text is returned untrimmed, including any trailing newline.
			return GetFileContentInProductBinaryDirectory(filename);
		}

		public static bool DoesFileExistInDirectory(string directory, string fileName)
		{
			return File.Exists(Path.Combine(directory, fileName));
		}

		public static string GetFileContentInProductBinaryDirectory(string fileName)
		{
			return File.ReadAllText(Path.Combine(PathHelper.GetExecutingAssemblyDirectoryName(), fileName));
		}
	}
}
