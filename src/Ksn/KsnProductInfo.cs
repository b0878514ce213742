/*
 * Immutable holder of three configuration file names, set once in the constructor and read through
 * get-only properties.
 */
namespace Enterprise.Common.Ksn
{
    /// <summary>
    /// Names of the product's KSN configuration files.
    /// </summary>
    public sealed class KsnProductInfo
    {
        /// <summary>
        /// No argument is checked, so null or empty names are kept as given.
        /// </summary>
        public KsnProductInfo(string discoveryConfigName, string clientConfigName, string helperConfigName)
        {
            DiscoveryConfigName = discoveryConfigName;
            ClientConfigName = clientConfigName;
            HelperConfigName = helperConfigName;
        }

        public string DiscoveryConfigName { get; }

        public string ClientConfigName { get; }

        public string HelperConfigName { get; }
    }
}
