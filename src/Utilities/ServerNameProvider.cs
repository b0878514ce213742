using System.Net;

namespace Enterprise.Common.Utilities
{
    public static class ServerNameProvider
    {
        /// <summary>
        /// can return full name with dns suffix - check entity comments
        /// FQDN
        /// </summary>
        public static string ServerName
        {
            // Queries DNS on every read; the name may carry the domain suffix.
            get { return Dns.GetHostEntry(Dns.GetHostName()).HostName; }
        }
    }
}
