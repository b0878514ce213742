/*
 * Keeps a list of file paths and deletes them when disposed. Add only records a path, and nothing
 * touches the disk until Dispose runs. Dispose deletes each recorded file that still exists, logs
 * any failure, and empties the list, so the collector can be used again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Enterprise.Common.Aop;
using Enterprise.Common.Logging;
using JetBrains.Annotations;

namespace Enterprise.Common.Services
{
	public sealed class TempFilesCollector : IDisposable
	{
		public TempFilesCollector([NotNull] IComponentLogger componentLogger)
		{
			_componentLogger = componentLogger;
		}

		public void Dispose()
		{
			// File.Exists is checked as each path is reached. A path added twice is deleted once,
			// because the second check finds it already gone.
			foreach (var fileName in _fileNames.Where(File.Exists))
			{
				// A failed delete is written to the verbose log and the loop moves on to the next
				// file.
				ExceptionHandling.CriticalExceptionSafeHandle(() => File.Delete(fileName), exception => _componentLogger.WriteVerbose(exception.Message));
			}

			_fileNames.Clear();
		}

		public void Add([NotEmpty] string fileName)
		{
			_fileNames.Add(fileName);
		}

		private readonly IComponentLogger _componentLogger;
		private readonly ICollection<string> _fileNames = new List<string>();
	}
}
