using System.Collections.Generic;
using System.Globalization;
using Enterprise.Common.Localizing;

namespace Enterprise.Common.Tests.Localizing
{
    /// <summary>Resources given by the test; a missing one is null.</summary>
    internal sealed class TestResourceProvider : IResourceProvider
    {
        private readonly IDictionary<string, object> _resources;

        public TestResourceProvider(IDictionary<string, object> resources) => _resources = resources;

        public object GetResource(string resourceName) => _resources.TryGetValue(resourceName, out var resource) ? resource : null;
    }

    /// <summary>Answers every resource name with "[name]".</summary>
    internal sealed class EchoResourceProvider : IResourceProvider
    {
        public object GetResource(string resourceName) => "[" + resourceName + "]";
    }

    internal sealed class TestResourceProviderFactory : IResourceProviderFactory
    {
        private readonly IDictionary<string, IDictionary<string, object>> _resourcesByCulture;

        public TestResourceProviderFactory(IDictionary<string, IDictionary<string, object>> resourcesByCulture) => _resourcesByCulture = resourcesByCulture;

        public IResourceProvider CreateResourceProvider(CultureInfo cultureInfo) => new TestResourceProvider(_resourcesByCulture[cultureInfo.Name]);
    }
}
