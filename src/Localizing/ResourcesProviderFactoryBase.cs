/*
 * Builds the composite resource provider for a culture from factories that subclasses supply. The
 * string factories are aggregated and wrapped in
 * ResourceProviderWithStringResourcesParsingFactory. The HTML factories receive that wrapped
 * string factory, and both are combined with the string factory listed first.
 */
using System.Collections.Generic;

namespace Enterprise.Common.Localizing
{
    public abstract class ResourcesProviderFactoryBase : IResourceProviderFactory
    {
        protected abstract IEnumerable<IResourceProviderFactory> CreateStringResourceFactories();

        protected abstract IEnumerable<IResourceProviderFactory> CreateHtmlResourceFactories(IResourceProviderFactory stringResourceProviderFactory);

        /// <summary>
        /// Both abstract factory methods are called again on every call, so nothing is cached
        /// between cultures.
        /// </summary>
        public IResourceProvider CreateResourceProvider(System.Globalization.CultureInfo cultureInfo)
        {
            var stringResourceFactory = new ResourceProviderWithStringResourcesParsingFactory(new ResourceProviderFactoryAggregator(CreateStringResourceFactories()));
            var htmlResourceFactory = new ResourceProviderFactoryAggregator(CreateHtmlResourceFactories(stringResourceFactory));

            var aggregateFactory = new ResourceProviderFactoryAggregator(new IResourceProviderFactory[] { stringResourceFactory, htmlResourceFactory });
            return aggregateFactory.CreateResourceProvider(cultureInfo);
        }
    }
}
