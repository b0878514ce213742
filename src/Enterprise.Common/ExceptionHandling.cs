using System;
using System.IO;

namespace Enterprise.Common
{
	public static class ExceptionHandling
	{
		private const int ErrorSharingViolation = 32;
		private const int ErrorLockViolation = 33;

		/// <summary>
		/// Runs the action; an <see cref="IOException"/> that says a file is in use (sharing or lock violation) goes to the handler.
		/// </summary>
		public static void SafeHandleFileBlockedError(Action action, Action<IOException> onFileInUseIOException)
		{
			try
			{
				action();
			}
			catch (IOException exception) when (IsFileBlockedError(exception))
			{
				onFileInUseIOException(exception);
			}
		}

		public static void IgnoreFileBlockedError(Action action)
		{
			SafeHandleFileBlockedError(action, Actions.DoNothing);
		}

		/// <summary>
		/// Runs the action; any exception but a critical one goes to the handler.
		/// </summary>
		public static void CriticalExceptionSafeHandle(Action action, Action<Exception> onException)
		{
			try
			{
				action();
			}
			catch (Exception exception) when (!exception.IsCriticalException())
			{
				onException(exception);
			}
		}

		/// <summary>
		/// Returns the function's result; any exception but a critical one goes to the handler, whose result is returned instead.
		/// </summary>
		public static T CriticalExceptionSafeHandle<T>(Func<T> function, Func<Exception, T> onException)
		{
			try
			{
				return function();
			}
			catch (Exception exception) when (!exception.IsCriticalException())
			{
				return onException(exception);
			}
		}

		public static string ConvertToString(this Exception exception)
		{
			return exception.ToString();
		}

		private static bool IsFileBlockedError(IOException exception)
		{
			var errorCode = exception.HResult & 0xFFFF;
			return errorCode == ErrorSharingViolation || errorCode == ErrorLockViolation;
		}
	}
}
