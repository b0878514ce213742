/*
 * Convenience extensions that create a provider from a culture name and read a resource as a
 * string or an icon.
 */
using System.Drawing;
using System.Globalization;

namespace Enterprise.Common.Localizing
{
    public static class ResourceProviderExtensions
    {
        public static IResourceProvider CreateResourceProvider(this IResourceProviderFactory resourceProviderFactory, string cultureName)
        {
            return resourceProviderFactory.CreateResourceProvider(new CultureInfo(cultureName));
        }

        public static string GetString(this IResourceProvider resourceProvider, string resourceName)
        {
            // The as cast yields null when the resource is not a string, instead of throwing.
            return resourceProvider.GetResource(resourceName) as string;
        }

        public static Icon GetIcon(this IResourceProvider resourceProvider, string resourceName)
        {
            return resourceProvider.GetResource(resourceName) as Icon;
        }
    }
}
