using System;
using System.Net.Sockets;
using System.Text;
using Enterprise.Common.Logging;

namespace Enterprise.Common.ActiveDirectory
{
	public static class ActiveDirectoryHelper
	{
		private const int LdapPort = 389;
		private static readonly TimeSpan DcConnectTimeout = TimeSpan.FromSeconds(5);

		/// <summary>
		/// Escapes a value for an LDAP search filter (RFC 4515): '*', '(', ')', '\' and NUL become '\2a', '\28', '\29', '\5c', '\00'.
		/// </summary>
		public static string EscapeLdapString(string value)
		{
			var escaped = new StringBuilder(value.Length);
			foreach (var character in value)
			{
				switch (character)
				{
					case '*':
						escaped.Append(@"\2a");
						break;
					case '(':
						escaped.Append(@"\28");
						break;
					case ')':
						escaped.Append(@"\29");
						break;
					case '\\':
						escaped.Append(@"\5c");
						break;
					case '\0':
						escaped.Append(@"\00");
						break;
					default:
						escaped.Append(character);
						break;
				}
			}

			return escaped.ToString();
		}

		/// <summary>
		/// Whether the resolver's domain controller accepts connections on its LDAP port
		/// (389, or the port that the DC name gives as "host:port").
		/// </summary>
		public static bool IsDcAvailable(ILdapDcResolver dcResolver, IComponentLogger logger)
		{
			var dcName = dcResolver.DcName;
			var portSeparator = dcName.LastIndexOf(':');
			var host = portSeparator < 0 ? dcName : dcName.Substring(0, portSeparator);
			var port = portSeparator < 0 ? LdapPort : int.Parse(dcName.Substring(portSeparator + 1));

			try
			{
				using (var client = new TcpClient())
				{
					if (client.ConnectAsync(host, port).Wait(DcConnectTimeout))
					{
						return true;
					}

					logger.WriteInformation($"Domain controller '{dcName}' did not answer in {DcConnectTimeout.TotalSeconds} s");
					return false;
				}
			}
			catch (Exception exception) when (exception is SocketException || exception.InnerException is SocketException)
			{
				logger.WriteInformation($"Domain controller '{dcName}' is not available: {(exception.InnerException ?? exception).Message}");
				return false;
			}
		}
	}
}
