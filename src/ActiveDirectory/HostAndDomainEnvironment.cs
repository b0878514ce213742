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

				return string.IsNullOrEmpty(properties.DomainName)
					? properties.HostName
					: properties.HostName + "." + properties.DomainName;
			}
		}
	}
}
