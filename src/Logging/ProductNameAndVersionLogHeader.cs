/*
 * Builds the two-line header for product logs: a localized line carrying the version and a
 * localized line carrying the machine name, both fetched through the resource provider.
 */
#region Using Directives

using System;
using Enterprise.Common.Localizing;

#endregion


namespace Enterprise.Common.Logging
{
    /// <summary>
    /// Contains base log header, common for all of the products.
    /// </summary>
    public sealed class ProductNameAndVersionLogHeader
    {
        #region Data

        private readonly string _version;
        private readonly IResourceProvider _resourceProvider;

        #endregion


        #region Constructor

        public ProductNameAndVersionLogHeader(string version, IResourceProvider resourceProvider)
        {
            _version = version;
            _resourceProvider = resourceProvider;
        }

        #endregion

        #region Overrides of Object

        public override string ToString()
        {
            // The strings are fetched and Environment.MachineName is read on every ToString call;
            // nothing is cached.
            return 
                EnterpriseResourcesStringsResourceProviderHelper.GetString_Logging_ProductLogHeaderFirstLine(_resourceProvider, _version)
                + Environment.NewLine
                + EnterpriseResourcesStringsResourceProviderHelper.GetString_Logging_ProductLogHeaderSecondLine(_resourceProvider, Environment.MachineName);
        }

        #endregion
    }
}
