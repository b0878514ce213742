// Stand-in for the errors an Active Directory server gives through ADSI: the COM exceptions and their error codes.
using System;
using System.DirectoryServices;
using System.Runtime.InteropServices;

namespace ActiveDirectoryStub
{
	internal static class DirectoryErrors
	{
		private const int ObjectNotFound_ErrorCode = unchecked((int)0x80072030);
		private const int ServerIsNotOperational_ErrorCode = unchecked((int)0x8007203A);

		public static Exception ObjectNotFound(string path)
		{
			return new DirectoryError($"There is no such object on the server. ({path})", ObjectNotFound_ErrorCode);
		}

		public static Exception ServerIsNotOperational(string target)
		{
			return new COMException($"The server is not operational. ({target})", ServerIsNotOperational_ErrorCode);
		}

		private sealed class DirectoryError : DirectoryServicesCOMException
		{
			public DirectoryError(string message, int errorCode)
				: base(message)
			{
				HResult = errorCode;
			}
		}
	}
}
