using System.Globalization;
using System.Text.RegularExpressions;

namespace Enterprise.Common.Localizing
{
    /// <summary>
    /// Creates resource providers whose string resources may name other string resources of the same provider
    /// in the form <c>%ResourceName%</c>: each such reference is replaced with that resource's text
    /// (so that a product name, say, is written once). A reference to no string resource is left as it is.
    /// </summary>
    public sealed class ResourceProviderWithStringResourcesParsingFactory : IResourceProviderFactory
    {
        private readonly IResourceProviderFactory _resourceProviderFactory;

        public ResourceProviderWithStringResourcesParsingFactory(IResourceProviderFactory resourceProviderFactory)
        {
            _resourceProviderFactory = resourceProviderFactory;
        }

        public IResourceProvider CreateResourceProvider(CultureInfo cultureInfo)
        {
            return new StringResourcesParsingResourceProvider(_resourceProviderFactory.CreateResourceProvider(cultureInfo));
        }

        private sealed class StringResourcesParsingResourceProvider : IResourceProvider
        {
            /// <summary>
            /// A name starts with a letter or underscore, then letters, digits, underscores or
            /// dots. "%Product.Name%" matches; "%1x%" does not.
            /// </summary>
            private static readonly Regex ResourceReference = new Regex("%(?<name>[A-Za-z_][A-Za-z0-9_.]*)%", RegexOptions.Compiled);

            private readonly IResourceProvider _resourceProvider;

            public StringResourcesParsingResourceProvider(IResourceProvider resourceProvider)
            {
                _resourceProvider = resourceProvider;
            }

            public object GetResource(string resourceName)
            {
                var resource = _resourceProvider.GetResource(resourceName);
                // Non-string resources, such as icons, and null pass through untouched.
                var text = resource as string;
                if (text == null)
                    return resource;

                // References are looked up in the inner provider, one level only: inserted text is
                // not scanned again, so a cycle cannot loop. With A = "x %B%", "%A% ok" gives "x
                // %B% ok".
                return ResourceReference.Replace(text, match => _resourceProvider.GetResource(match.Groups["name"].Value) as string ?? match.Value);
            }
        }
    }
}
