using System;
using System.Runtime.InteropServices;

namespace Enterprise.Common.ActiveDirectory
{
	/// <summary>
	/// Tells directory errors apart by the COM error code that the exception, or one of its inner exceptions, carries.
	/// </summary>
	public static class ActiveDirectoryExceptionHandler
	{
		/// <summary>
		/// 0x80072030, LDAP_NO_SUCH_OBJECT: "There is no such object on the server."
		/// </summary>
		private const int ObjectNotFoundErrorCode = unchecked((int)0x80072030);

		/// <summary>
		/// 0x8007203A, LDAP_SERVER_DOWN: "The server is not operational."
		/// </summary>
		private const int ServerIsNotOperationalErrorCode = unchecked((int)0x8007203A);

		public static bool ContainsObjectNotFoundInAdErrorCode(Exception exception)
		{
			return ContainsErrorCode(exception, ObjectNotFoundErrorCode);
		}

		public static bool ContainsServerIsNotOperationalErrorCode(Exception exception)
		{
			return ContainsErrorCode(exception, ServerIsNotOperationalErrorCode);
		}

		private static bool ContainsErrorCode(Exception exception, int errorCode)
		{
			for (var current = exception; current != null; current = current.InnerException)
			{
				if (current is COMException comException && comException.ErrorCode == errorCode)
				{
					return true;
				}
			}

			return false;
		}
	}
}
