/*
 * Holds a resource provider and, when SetupResourceProvider is called, puts it into the static
 * ResourceProvider.Default, replacing the provider there for all later readers.
 */
namespace Enterprise.Common.Localizing
{
    public sealed class ResourceProviderApplier
    {
        private readonly IResourceProvider _resourceProvider;

        public ResourceProviderApplier(IResourceProvider resourceProvider)
        {
            _resourceProvider = resourceProvider;
        }

        public void SetupResourceProvider()
        {
            ResourceProvider.Default = _resourceProvider;
        }
    }
}
