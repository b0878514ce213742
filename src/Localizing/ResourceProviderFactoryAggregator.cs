/*
 * Combines several resource provider factories into one. For a culture, it asks every factory for
 * its provider, in the given order, and wraps them all so that a lookup returns the first resource
 * that is not null. A new set of providers is built on each CreateResourceProvider call.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Enterprise.Common.Localizing
{
    /// <summary>
    /// Creates a resource provider that asks the providers of its factories in their order
    /// and answers with the first resource found.
    /// </summary>
    public sealed class ResourceProviderFactoryAggregator : IResourceProviderFactory
    {
        private readonly IResourceProviderFactory[] _factories;

        public ResourceProviderFactoryAggregator(IEnumerable<IResourceProviderFactory> factories)
        {
            // ToArray copies the factories once, so a lazy sequence is not enumerated again on
            // each call.
            _factories = factories.ToArray();
        }

        public IResourceProvider CreateResourceProvider(CultureInfo cultureInfo)
        {
            return new AggregateResourceProvider(_factories.Select(factory => factory.CreateResourceProvider(cultureInfo)).ToArray());
        }

        private sealed class AggregateResourceProvider : IResourceProvider
        {
            private readonly IResourceProvider[] _resourceProviders;

            public AggregateResourceProvider(IResourceProvider[] resourceProviders)
            {
                _resourceProviders = resourceProviders;
            }

            public object GetResource(string resourceName)
            {
                // FirstOrDefault stops at the first non-null result, so later providers are not
                // asked. For example, if the providers answer null, "Hello" and "Hi", the result
                // is "Hello". When nothing is found, or there are no providers, the result is
                // null.
                return _resourceProviders
                    .Select(resourceProvider => resourceProvider.GetResource(resourceName))
                    .FirstOrDefault(resource => resource != null);
            }
        }
    }
}
