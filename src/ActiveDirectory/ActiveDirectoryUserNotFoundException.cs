/*
 * Exception whose message says that the given login was not found in the given domain.
 */
using System;

namespace Enterprise.Common.ActiveDirectory
{
	public sealed class ActiveDirectoryUserNotFoundException : Exception
	{
		public ActiveDirectoryUserNotFoundException(string domain, string login)
			: base($"User '{login}' is not found in Active Directory (domain '{domain}').")
		{
		}
	}
}
