using System.Globalization;

namespace Enterprise.Common.Localizing
{
    /// <summary>
    /// Creates the resource provider of a culture.
    /// </summary>
    public interface IResourceProviderFactory
    {
        /// <summary>
        /// The aggregator calls this on every one of its factories for each call.
        /// </summary>
        IResourceProvider CreateResourceProvider(CultureInfo cultureInfo);
    }
}
