/*
 * Reports UAC as enabled when EnableLUA under the system policies key is nonzero; a missing value
 * or key reads as false.
 */
using System;
using Microsoft.Win32;

namespace Enterprise.Common
{
	public sealed class UacEnvironment : IUacEnvironment
	{
		public bool IsUacEnabled
		{
			get { return Convert.ToBoolean(Registry.GetValue(UacKeyName, UacValueName, DefaultUacEnabledValue)); }
		}

		private const string UacKeyName = @"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\Policies\System";
		private const string UacValueName = "EnableLUA";
		private const int DefaultUacEnabledValue = 0;
	}
}
