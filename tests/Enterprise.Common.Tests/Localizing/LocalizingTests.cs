/*
 * Tests the enum localization framework and the resource providers. Both test enums name
 * ColorLocalizer through the attribute, so Color localizes normally while Shape is paired with a
 * localizer for another enum, which drives the mismatch cases. A two-entry German provider feeds
 * the localizers. Further tests cover help links, reading the culture file, setting the default
 * provider, aggregating factories with placeholder replacement, and the log header.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;
using Xunit;

namespace Enterprise.Common.Tests.Localizing
{
    [EnumLocalizerType(typeof(ColorLocalizer))]
    public enum Color { Red, Green }

    /// <summary>
    /// Shape names ColorLocalizer too, so any lookup for Shape finds a localizer built for another
    /// enum.
    /// </summary>
    [EnumLocalizerType(typeof(ColorLocalizer))]
    public enum Shape { Circle, Square }

    /// <summary>
    /// Builds its map by asking the provider for one resource per member, so the translations come
    /// entirely from the provider passed in.
    /// </summary>
    public sealed class ColorLocalizer : EnumLocalizer<Color>
    {
        public override IDictionary<Color, string> GetLocalizedValuesDictionary(IResourceProvider resourceProvider) =>
            new Dictionary<Color, string> { { Color.Red, resourceProvider.GetString("Color_Red") }, { Color.Green, resourceProvider.GetString("Color_Green") } };
    }

    public class LocalizingTests
    {
        private static readonly IResourceProvider GermanColors = new TestResourceProvider(new Dictionary<string, object> { { "Color_Red", "Rot" }, { "Color_Green", "Grün" } });

        [Fact]
        public void AttributeBasedLocalizer_FindsLocalizerThroughAttribute_BothDirections()
        {
            // The localizer is found through the attribute on Color and works both ways, from
            // value to text and from text back to value.
            Assert.Equal("Rot", AttributeBasedEnumValueLocalizer<Color>.GetLocalizedValue(Color.Red, GermanColors));
            Assert.Equal(Color.Green, AttributeBasedEnumValueLocalizer<Color>.GetValueFromLocalizedString("Grün", GermanColors));
        }

        [Fact]
        public void DictionaryBasedLocalizer_RefusesWrongCountAndUnknownString()
        {
            // A map with one entry for a two-member enum is refused at construction, so the map
            // must cover every member.
            Assert.Throws<ContractViolationException>(() => new DictionaryBasedEnumValueLocalizer<Color>(new Dictionary<Color, string> { { Color.Red, "Rot" } }));

            var localizer = new DictionaryBasedEnumValueLocalizer<Color>(new ColorLocalizer().GetLocalizedValuesDictionary(GermanColors));
            // A text that is not in the map throws ArgumentException instead of returning a
            // default member.
            Assert.Throws<ArgumentException>(() => localizer.GetEnumValueFromLocalizedString("Blau"));
        }

        [Fact]
        public void UntypedLocalizer_LocalizesItsTypeAndRefusesAnother()
        {
            // The enum type is given at run time, and the localizer accepts values of that type
            // only.
            var localizer = UntypedDictionaryBasedEnumValueLocalizer.Create(typeof(Color), GermanColors);

            Assert.Equal("Grün", localizer.GetLocalizedString(Color.Green));
            Assert.Throws<ArgumentException>(() => localizer.GetLocalizedString(Shape.Circle));
        }

        [Fact]
        public void EnumLocalizationMapProvider_RefusesLocalizerOfAnotherEnum()
        {
            // The map provider checks that the localizer found through the attribute belongs to
            // the requested enum.
            Assert.Throws<ArgumentException>(() => EnumLocalizationMapProvider.GetLocalizationMap<Shape>(GermanColors));
        }

        [Fact]
        public void HelpResourceContentExtractor_BuildsLinkPerTopic_BothForms()
        {
            // The library and resource names point at an embedded resource in this test assembly
            // that lists the help topics.
            const string library = "Enterprise.Common.Tests";
            const string resource = "Enterprise.Common.Tests.Localizing.HelpTopics.resources";
            var product = new TestResourceProvider(new Dictionary<string, object> { { "OnlineHelp_ProductCode", "KSE" }, { "OnlineHelp_ProductVersion", "9.0" } });

            // One link is expected per topic, built from the culture, version and product code.
            var expected = new[] { "licensing", "settings" }.Select(topic => "https://click.enterprise.com/?hl=de-DE&version=9.0&pid=KSE&link=online_help&helpid=" + topic);
            // The provider overload and the overload with explicit code and version must give the
            // same links. Sorting removes any dependence on the order of topics in the resource.
            Assert.Equal(expected, HelpResourceContentExtractor.GetHelpLinks(library, resource, product, new[] { "de-DE" }).OrderBy(link => link));
            Assert.Equal(expected, HelpResourceContentExtractor.GetHelpLinks(library, resource, "KSE", "9.0", new[] { "de-DE" }).OrderBy(link => link));
        }

        [Fact]
        public void ProductLocalizationProvider_ReadsCultureFileOrFallsBackToInvariant()
        {
            // A fresh random folder has no culture file, so the invariant culture is returned.
            var installationPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Assert.Equal(CultureInfo.InvariantCulture, new ProductLocalizationProvider(installationPath).CreateCultureInfo());

            var configuration = Directory.CreateDirectory(Path.Combine(installationPath, "Configuration"));
            try
            {
                // The leading space and trailing CRLF are trimmed before the name is parsed as a
                // culture.
                File.WriteAllText(Path.Combine(configuration.FullName, "Culture.txt"), " de-DE\r\n");
                Assert.Equal("de-DE", new ProductLocalizationProvider(installationPath).CreateCultureInfo().Name);
            }
            finally
            {
                // Deletes the whole temporary folder even if an assertion fails.
                Directory.Delete(installationPath, true);
            }
        }

        [Fact]
        public void ResourceProviderApplier_SetsDefaultProvider()
        {
            // This sets process-wide static state, so any later test reading
            // ResourceProvider.Default sees this provider.
            new ResourceProviderApplier(GermanColors).SetupResourceProvider();

            Assert.Same(GermanColors, ResourceProvider.Default);
        }

        [Fact]
        public void ResourceProviderExtensions_CreateByCultureName_GetStringAndIcon()
        {
            var icon = SystemIcons.Application;
            // The culture is given by name here, and the German factory serves its entries only
            // for de-DE.
            var provider = new GermanResourceProviderFactory(new Dictionary<string, object> { { "Title", "Titel" }, { "AppIcon", icon } }).CreateResourceProvider("de-DE");

            Assert.Equal("Titel", provider.GetString("Title"));
            // The icon comes back as the very instance that was stored, not a copy.
            Assert.Same(icon, provider.GetIcon("AppIcon"));
        }

        [Fact]
        public void ResourcesProviderFactoryBase_AggregatesStringAndHtmlFactories()
        {
            // The base class merges the string factories and the HTML factories into one provider
            // for the culture.
            var provider = new ProductResourcesFactory().CreateResourceProvider(new CultureInfo("de-DE"));

            Assert.Equal("Enterprise Security", provider.GetString("ProductName"));
            // The first factory's About hides the second one's, and %ProductName% is filled from
            // the second factory. A lone "%" and the unknown %Unknown% placeholder stay as
            // written.
            Assert.Equal("Über Enterprise Security, 50% %Unknown%", provider.GetString("About"));
            // The HTML factory gets the merged string factory, so the About it wraps is already
            // substituted.
            Assert.Equal("<h1>Über Enterprise Security, 50% %Unknown%</h1>", provider.GetString("AboutHtml"));
        }

        [Fact]
        public void ProductNameAndVersionLogHeader_HasVersionAndMachineLines()
        {
            var resources = new TestResourceProvider(new Dictionary<string, object>
            {
                { "Logging_ProductLogHeaderFirstLine", "Product version {0}" },
                { "Logging_ProductLogHeaderSecondLine", "Computer {0}" }
            });

            // The version goes into the first format string and the machine name into the second,
            // joined by Environment.NewLine with no trailing newline.
            Assert.Equal("Product version 9.1" + Environment.NewLine + "Computer " + Environment.MachineName, new ProductNameAndVersionLogHeader("9.1", resources).ToString());
        }

        private sealed class ProductResourcesFactory : ResourcesProviderFactoryBase
        {
            protected override IEnumerable<IResourceProviderFactory> CreateStringResourceFactories() => new[]
            {
                new GermanResourceProviderFactory(new Dictionary<string, object> { { "About", "Über %ProductName%, 50% %Unknown%" } }),
                new GermanResourceProviderFactory(new Dictionary<string, object> { { "ProductName", "Enterprise Security" }, { "About", "hidden by the first factory" } })
            };

            /// <summary>
            /// Receives the merged string factory from the base class, so HTML resources can be
            /// built from the final strings.
            /// </summary>
            protected override IEnumerable<IResourceProviderFactory> CreateHtmlResourceFactories(IResourceProviderFactory stringResourceProviderFactory) =>
                new[] { new HtmlFactory(stringResourceProviderFactory) };
        }

        /// <summary>
        /// Builds one HTML resource per culture by asking the string factory for About and wrapping
        /// it in a heading.
        /// </summary>
        private sealed class HtmlFactory : IResourceProviderFactory
        {
            private readonly IResourceProviderFactory _strings;

            public HtmlFactory(IResourceProviderFactory strings) => _strings = strings;

            public IResourceProvider CreateResourceProvider(CultureInfo cultureInfo) =>
                new TestResourceProvider(new Dictionary<string, object> { { "AboutHtml", "<h1>" + _strings.CreateResourceProvider(cultureInfo).GetString("About") + "</h1>" } });
        }
    }
}
