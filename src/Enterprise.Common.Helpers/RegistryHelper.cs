using Microsoft.Win32;

namespace Enterprise.Common.Helpers
{
	public static class RegistryHelper
	{
		/// <summary>
		/// HKEY_LOCAL_MACHINE as 32-bit programs see it.
		/// </summary>
		public static RegistryKey LocalMachine32 { get; } = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);

		/// <returns>The value as a string; null when the key or the value is missing.</returns>
		public static string GetValue(RegistryKey baseKey, string subKeyPath, string valueName)
		{
			using (var key = baseKey.OpenSubKey(subKeyPath))
			{
				return key?.GetValue(valueName)?.ToString();
			}
		}
	}
}
