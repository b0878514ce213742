/*
 * Extensions for null checks, disposal and sorting exceptions; ExceptionHandling's catch filters
 * use IsCriticalException to let the listed exceptions pass through.
 */
using System;
using System.Threading;

namespace Enterprise.Common
{
	public static class ObjectExtensions
	{
		/// <summary>
		/// A null value, or one that is not IDisposable, is silently skipped.
		/// </summary>
		public static void DisposeIfDisposable(this object value)
		{
			(value as IDisposable)?.Dispose();
		}

		/// <summary>
		/// Returns the value so that the check fits inside an assignment or argument.
		/// </summary>
		public static T GetNotNull<T>(this T value, string name)
			where T : class
		{
			if (value == null)
			{
				throw new ArgumentNullException(name);
			}
			return value;
		}

		/// <summary>
		/// Runs the initialization of a freshly made disposable; when the initialization throws, the object is disposed.
		/// </summary>
		public static T InitializeWith<T>(this T value, Action initialize)
			where T : IDisposable
		{
			try
			{
				initialize();
				return value;
			}
			catch
			{
				value.Dispose();
				// The bare throw rethrows the original exception with its stack trace, after the
				// disposal.
				throw;
			}
		}

		public static bool IsCriticalException(this Exception exception)
		{
			return exception is OutOfMemoryException
				|| exception is StackOverflowException
				|| exception is AccessViolationException
				|| exception is ThreadAbortException;
		}
	}
}
