/*
 * Three resource fakes shared by the tests. One looks names up in a given dictionary and returns
 * null for a missing name. One echoes each name in square brackets. One factory hands out its
 * dictionary for de-DE and an empty one for any other culture.
 */
using System.Collections.Generic;
using System.Globalization;
using Enterprise.Common.Localizing;

namespace Enterprise.Common.Tests.Localizing
{
    internal sealed class TestResourceProvider : IResourceProvider
    {
        private readonly IDictionary<string, object> _resources;

        public TestResourceProvider(IDictionary<string, object> resources) => _resources = resources;

        public object GetResource(string resourceName) => _resources.TryGetValue(resourceName, out var resource) ? resource : null;
    }

    internal sealed class EchoResourceProvider : IResourceProvider
    {
        public object GetResource(string resourceName) => "[" + resourceName + "]";
    }

    /// <summary>Gives its resources for de-DE only.</summary>
    internal sealed class GermanResourceProviderFactory : IResourceProviderFactory
    {
        private readonly IDictionary<string, object> _resources;

        public GermanResourceProviderFactory(IDictionary<string, object> resources) => _resources = resources;

        /// <summary>
        /// The culture name is compared exactly, so neutral "de" or "de-AT" get the empty
        /// dictionary.
        /// </summary>
        public IResourceProvider CreateResourceProvider(CultureInfo cultureInfo) =>
            new TestResourceProvider(cultureInfo.Name == "de-DE" ? _resources : new Dictionary<string, object>());
    }
}
