using System.Net.NetworkInformation;

namespace Enterprise.Common.ActiveDirectory
{
	public static class HostAndDomainEnvironment
	{
		/// <summary>
		/// The fully qualified DNS name of this machine (host name and DNS domain), as its computer object's dNSHostName holds it.
		/// </summary>
		public static string FullMachineName
		{
			get
			{
				var properties = IPGlobalProperties.GetIPGlobalProperties();

				// on Linux the domain is the NIS domain name, "(none)" when none is set
				return string.IsNullOrEmpty(properties.DomainName) || properties.DomainName == "(none)"
					? properties.HostName
					: properties.HostName + "." + properties.DomainName;
			}
		}
	}
}
