using System;
using System.Globalization;
using Enterprise.Common.Localizing;

namespace Enterprise.Common.OnlineHelp
{
    /// <summary>
    /// Builds the address of an online help topic for a product code, product version and locale.
    /// </summary>
    public sealed class OnlineHelpReferenceBuilder
    {
        public const string ProductCodeResourceName = "OnlineHelp_ProductCode";
        public const string ProductVersionResourceName = "OnlineHelp_ProductVersion";

        private const string HelpUrlFormat = "https://click.enterprise.com/?hl={0}&version={1}&pid={2}&link=online_help&helpid={3}";

        private readonly string _productCode;
        private readonly string _productVersion;
        private readonly string _locale;

        /// <summary>
        /// Takes the product code and version from the resources <see cref="ProductCodeResourceName"/> and
        /// <see cref="ProductVersionResourceName"/>, and the locale from <paramref name="culture"/>.
        /// </summary>
        public OnlineHelpReferenceBuilder(IResourceProvider resourceProvider, CultureInfo culture)
        {
            _productCode = resourceProvider.GetString(ProductCodeResourceName);
            _productVersion = resourceProvider.GetString(ProductVersionResourceName);
            _locale = culture.Name;
        }

        public string GetHelpUrl(string helpTopic)
        {
            return GetHelpUrl(helpTopic, _productCode, _productVersion, _locale);
        }

        public static string GetHelpUrl(string helpTopic, string productCode, string productVersion, string locale)
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                HelpUrlFormat,
                Uri.EscapeDataString(locale),
                Uri.EscapeDataString(productVersion),
                Uri.EscapeDataString(productCode),
                Uri.EscapeDataString(helpTopic));
        }
    }
}
