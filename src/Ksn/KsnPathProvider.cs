/*
 * Supplies the data folder, the config folder and the names of the configuration files. The data
 * path is given directly, the client keys file name is a fixed literal, and the three config names
 * come from the KsnProductInfo passed in. Every member after KsnDataPath is virtual, so a subclass
 * can redirect any single one.
 */
namespace Enterprise.Common.Ksn
{
    public class KsnPathProvider
    {
        private readonly KsnProductInfo _ksnProductInfo;

        public KsnPathProvider(string ksnDataPath, KsnProductInfo ksnProductInfo)
        {
            KsnDataPath = ksnDataPath;
            _ksnProductInfo = ksnProductInfo;
        }

        public string KsnDataPath { get; }

        /// <summary>
        /// Defaults to the same folder as KsnDataPath unless a subclass overrides it.
        /// </summary>
        public virtual string KsnConfigPath => KsnDataPath;

        public virtual string KsnClientKeysFileNameVariable => "ksncliwin32keys.dat";

        public virtual string DiscoveryKsnConfigFileName => _ksnProductInfo.DiscoveryConfigName;

        public virtual string KsnClientPackedConfigFileNameVariable => _ksnProductInfo.ClientConfigName;

        public virtual string KsnHelpPackedFileNameVariable => _ksnProductInfo.HelperConfigName;
    }
}
