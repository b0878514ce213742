/*
 * Produces online help URLs for every help topic stored in a named resource of a library.
 * GetResourceValues loads the library, reads the embedded .resources stream and returns the value
 * of each entry as text. Both GetHelpLinks overloads then turn each topic into one URL per locale,
 * either through OnlineHelpReferenceBuilder instances or through its static product code and
 * version form.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Resources;
using Enterprise.Common.Helpers;
using Enterprise.Common.OnlineHelp;

namespace Enterprise.Common.Localizing
{
    public static class HelpResourceContentExtractor
    {
        public static string[] GetHelpLinks(string libraryName, string resourceName, IResourceProvider resourceProvider, string[] locales)
        {
            // This is a deferred query, so the cultures and builders are created again for each
            // topic. An unknown locale name throws only when the first topic is expanded, so an
            // empty resource raises no error.
            var builders = locales
                .Select(name => new System.Globalization.CultureInfo(name))
                .Select(culture => new OnlineHelpReferenceBuilder(resourceProvider, culture));

            // Output is topic-major: topics A and B with locales en and de give A-en, A-de, B-en,
            // B-de.
            return GetResourceValues(libraryName, resourceName)
                .SelectMany(helpTopic => builders.Select(builder => builder.GetHelpUrl(helpTopic)))
                .ToArray();
        }

        public static string[] GetHelpLinks(string libraryName, string resourceName, string productCode, string productVersion, string[] locales)
        {
            return GetResourceValues(libraryName, resourceName)
                .SelectMany(helpTopic => locales.Select(locale => OnlineHelpReferenceBuilder.GetHelpUrl(helpTopic, productCode, productVersion, locale)))
                .ToArray();
        }

        private static string[] GetResourceValues(string libraryName, string resourceName)
        {
            using (new AppDomainCodeBaseAssemblyResolver(PathHelper.GetExecutingAssemblyDirectoryName()))
            {
                var assembly = Assembly.Load(libraryName);

                using (var resourceStream = assembly.GetManifestResourceStream(resourceName))
                {
                    if (resourceStream == null)
                        throw new Exception(libraryName + " doesn't contain " + resourceName + " resource");

                    using (var resourceReader = new ResourceReader(resourceStream))
                    {
                        return resourceReader
                            .Cast<DictionaryEntry>()
                            .Select(resource => resource.Value.ToString())
                            .ToArray();
                    }
                }
            }
        }
    }
}
