/*
 * Reports total physical memory in megabytes: on Windows NT it calls GlobalMemoryStatusEx and
 * divides bytes by 1024², elsewhere it parses the MemTotal line of /proc/meminfo, in kilobytes,
 * and divides by 1024. Both divisions are integer, so fractions of a megabyte are dropped.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Enterprise.Common.Helpers
{
	public static class MemoryHelper
	{
		private const ulong BytesInMegabyte = 1024 * 1024;
		private const ulong KilobytesInMegabyte = 1024;
		private const string LinuxMemoryInfoPath = "/proc/meminfo";
		private const string LinuxTotalMemoryKey = "MemTotal:";

		/// <summary>
		/// Physical memory of the machine, in megabytes.
		/// </summary>
		public static ulong GetTotalPhysicalMemory()
		{
			return Environment.OSVersion.Platform == PlatformID.Win32NT
				? GetWindowsTotalPhysicalMemoryInBytes() / BytesInMegabyte
				: GetLinuxTotalPhysicalMemoryInKilobytes() / KilobytesInMegabyte;
		}

		private static ulong GetWindowsTotalPhysicalMemoryInBytes()
		{
			// GlobalMemoryStatusEx needs Length set to the structure size before the call; the
			// struct's field order and sequential layout must match the native MEMORYSTATUSEX.
			var memoryStatus = new MemoryStatusEx { Length = (uint)Marshal.SizeOf(typeof(MemoryStatusEx)) };
			if (!GlobalMemoryStatusEx(ref memoryStatus))
				throw new Win32Exception(Marshal.GetLastWin32Error());

			return memoryStatus.TotalPhysical;
		}

		// A line of /proc/meminfo reads "MemTotal:       16318424 kB".
		private static ulong GetLinuxTotalPhysicalMemoryInKilobytes()
		{
			// First throws when no line starts with the key.
			var totalMemoryLine = File.ReadLines(LinuxMemoryInfoPath).First(line => line.StartsWith(LinuxTotalMemoryKey, StringComparison.Ordinal));
			// "MemTotal:       16318424 kB" is cut and trimmed to "16318424 kB"; the first
			// space-separated token gives 16318424 KB, which becomes 15935 MB.
			return ulong.Parse(totalMemoryLine.Substring(LinuxTotalMemoryKey.Length).Trim().Split(' ')[0]);
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct MemoryStatusEx
		{
			public uint Length;
			public uint MemoryLoad;
			public ulong TotalPhysical;
			public ulong AvailablePhysical;
			public ulong TotalPageFile;
			public ulong AvailablePageFile;
			public ulong TotalVirtual;
			public ulong AvailableVirtual;
			public ulong AvailableExtendedVirtual;
		}

		[DllImport("kernel32.dll", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool GlobalMemoryStatusEx(ref MemoryStatusEx memoryStatus);
	}
}
