/*
 * Finds a domain controller for the local machine through the Win32 DsGetDcName function in
 * Netapi32. The caller's options become request flags, and the returned native
 * DOMAIN_CONTROLLER_INFO is copied into a managed struct. The native buffer is then freed,
 * whatever the outcome. Only the controller's DNS name is kept. A failure is logged and becomes an
 * empty name in CalculateDcNameWithDefaultEmptyResult.
 */
using System;
using System.Runtime.InteropServices;
using Enterprise.Common.Logging;

namespace Enterprise.Common.ActiveDirectory
{
	public static class MachineDomainControllerProvider
	{
		/// <summary>
		/// Bit flags passed to DsGetDcName and combined with |. Their values must match the native
		/// ones.
		/// </summary>
		[Flags]
		private enum DSGETDCNAME_FLAGS : uint
		{
			DS_FORCE_REDISCOVERY = 0x00000001,
			DS_DIRECTORY_SERVICE_REQUIRED = 0x00000010,
			DS_DIRECTORY_SERVICE_PREFERRED = 0x00000020,
			DS_GC_SERVER_REQUIRED = 0x00000040,
			DS_PDC_REQUIRED = 0x00000080,
			DS_BACKGROUND_ONLY = 0x00000100,
			DS_IP_REQUIRED = 0x00000200,
			DS_KDC_REQUIRED = 0x00000400,
			DS_TIMESERV_REQUIRED = 0x00000800,
			DS_WRITABLE_REQUIRED = 0x00001000,
			DS_GOOD_TIMESERV_PREFERRED = 0x00002000,
			DS_AVOID_SELF = 0x00004000,
			DS_ONLY_LDAP_NEEDED = 0x00008000,
			DS_IS_FLAT_NAME = 0x00010000,
			DS_IS_DNS_NAME = 0x00020000,
			DS_RETURN_DNS_NAME = 0x40000000,
			DS_RETURN_FLAT_NAME = 0x80000000
		}


		[DllImport("Netapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		static extern int DsGetDcName(
			[MarshalAs(UnmanagedType.LPTStr)] string computerName,
			[MarshalAs(UnmanagedType.LPTStr)] string domainName,
			[In] int domainGuid,
			[MarshalAs(UnmanagedType.LPTStr)] string siteName,
			[MarshalAs(UnmanagedType.U4)] DSGETDCNAME_FLAGS flags,
			out IntPtr pDOMAIN_CONTROLLER_INFO);

		[DllImport("Netapi32.dll", SetLastError = true)]
		static extern int NetApiBufferFree(IntPtr buffer);

		/// <summary>
		/// Field order and types mirror the native structure, which PtrToStructure relies on. Only
		/// DomainControllerName is read.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct DOMAIN_CONTROLLER_INFO
		{
			[MarshalAs(UnmanagedType.LPTStr)]
			public string DomainControllerName;

			[MarshalAs(UnmanagedType.LPTStr)]
			public string DomainControllerAddress;

			public uint DomainControllerAddressType;

			public Guid DomainGuid;

			[MarshalAs(UnmanagedType.LPTStr)]
			public string DomainName;

			[MarshalAs(UnmanagedType.LPTStr)]
			public string DnsForestName;

			public uint Flags;

			[MarshalAs(UnmanagedType.LPTStr)]
			public string DcSiteName;

			[MarshalAs(UnmanagedType.LPTStr)]
			public string ClientSiteName;
		}

		/// <summary>
		/// Returns an empty string rather than null when discovery fails, so callers can test the
		/// result with string.IsNullOrEmpty.
		/// </summary>
		public static string CalculateDcNameWithDefaultEmptyResult(IComponentLogger logger, bool forceRediscovery, bool globalCatalogRequired, bool writingRequired)
		{
			string domainControllerName;
			if (!TryGetDomainControllerName(logger, forceRediscovery, globalCatalogRequired, writingRequired, out domainControllerName))
			{
				return string.Empty;
			}

			return domainControllerName;
		}

		private static bool TryGetDomainControllerName(IComponentLogger logger, bool forceRediscovery, bool globalCatalogRequired, bool writingRequired,
			[NullIsOk] out string domainControllerName)
		{
			IntPtr info = IntPtr.Zero;

			try
			{
				// Every request requires the directory service and an IP address, and asks for the
				// DNS name. The three arguments add forced rediscovery, a Global Catalog server
				// and a writable controller.
				var result = DsGetDcName(string.Empty, string.Empty, 0, string.Empty,
					(forceRediscovery ? DSGETDCNAME_FLAGS.DS_FORCE_REDISCOVERY : 0) |
					(globalCatalogRequired ? DSGETDCNAME_FLAGS.DS_GC_SERVER_REQUIRED : 0) |
					(writingRequired ? DSGETDCNAME_FLAGS.DS_WRITABLE_REQUIRED : 0) |
					DSGETDCNAME_FLAGS.DS_DIRECTORY_SERVICE_REQUIRED /* return only machines with AD service */ |
					DSGETDCNAME_FLAGS.DS_RETURN_DNS_NAME |
					DSGETDCNAME_FLAGS.DS_IP_REQUIRED, out info);

				// Zero means success. Any other value is an error code that is logged.
				if (result == 0)
				{
					var dci = (DOMAIN_CONTROLLER_INFO)Marshal.PtrToStructure(info, typeof(DOMAIN_CONTROLLER_INFO));
					// The native name starts with two backslashes, so "\\dc01.corp" becomes
					// "dc01.corp".
					domainControllerName = dci.DomainControllerName.TrimStart('\\');

					return true;
				}

				logger.WriteInformation(String.Format("DsGetDcName failed with error code {0}", result));
				domainControllerName = null;

				return false;
			}
			finally
			{
				// Runs on success and failure alike, releasing the buffer returned in info.
				NetApiBufferFree(info);
			}
		}
	}
}
