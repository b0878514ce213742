/*
 * Tests the KSN helpers against hand-written fakes. Covered are a statistics sender wrapper that
 * publishes events around an inner sender, the path provider, a state-change handler that forwards
 * to a notifier, and a settings provider that serializes machine, licensing and integration data
 * to XML. The private fakes at the end either record what they receive (event types, formatted
 * notifier calls) or return fixed values (send result, subscription key, SCOM flag true, KSC count
 * 3). Each assertion can therefore name the exact value it expects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Xml.Serialization;
using Enterprise.Common.Helpers;
using Enterprise.Common.Ksn;
using Enterprise.Common.Logging.Reactive;
using Enterprise.Common.XmlSerialization;
using Enterprise.Eka.Interfaces.Licensing;
using Enterprise.Eka.Interfaces.ZufLight;
using Xunit;

namespace Enterprise.Common.Tests.Ksn
{
    public class KsnTests
    {
        [Fact]
        public void LoggingZufLightStatisticsSender_PublishesKindEventAndAllowedEventOnlyOnSuccess_UnknownKindThrows()
        {
            var publisher = new RecordingPublisher();
            var statistics = new ZufLightStatistics { FailureKind = FailureKind.FK_HANG };

            // Both senders share one publisher, so the events of both calls build up in call
            // order.
            Assert.True(new LoggingZufLightStatisticsSender(new Sender(true), publisher).TrySend(statistics));
            Assert.False(new LoggingZufLightStatisticsSender(new Sender(false), publisher).TrySend(statistics));

            // A successful send publishes the kind event and then the allowed event. A failed send
            // publishes only the kind event, which gives Hang, Allowed, Hang.
            Assert.Equal(new[] { ZufLightStatisticsEvents.HangStatisticsSent, ZufLightStatisticsEvents.StatisticsWasAllowedByConfiguration, ZufLightStatisticsEvents.HangStatisticsSent }, publisher.Events.ToArray());
            // A failure kind outside the enum's members throws instead of publishing a fallback
            // event.
            Assert.Throws<InvalidEnumValueException>(() => new LoggingZufLightStatisticsSender(new Sender(true), publisher).TrySend(new ZufLightStatistics { FailureKind = (FailureKind)100 }));
        }

        [Fact]
        public void KsnPathProvider_GivesDataPathAndProductConfigNames()
        {
            // The arguments are the data folder, then the discovery config, client pack and helper
            // pack names.
            var provider = new KsnPathProvider("/var/ksn", new KsnProductInfo("discovery.cfg", "client.pack", "helper.pack"));

            // The config path is the data folder itself, and the client keys name is fixed, not
            // taken from the product info. The help name comes from the third product-info
            // argument, while the client pack name appears in none of the checked values.
            Assert.Equal(new[] { "/var/ksn", "ksncliwin32keys.dat", "discovery.cfg", "helper.pack" },
                new[] { provider.KsnConfigPath, provider.KsnClientKeysFileNameVariable, provider.DiscoveryKsnConfigFileName, provider.KsnHelpPackedFileNameVariable });
        }

        [Fact]
        public void KsnStateChangeHandler_TellsNotifierWithItsComponent()
        {
            var notifier = new RecordingNotifier();
            var handler = new KsnStateChangeHandler("Scanner", notifier);

            handler.KsnStateChanged(true);
            handler.KsnSegmentChanged("global", "china", true);

            // The handler puts its component name in front of each call, and the segment change
            // passes the old name, the new name and the notify flag through unchanged.
            Assert.Equal(new[] { "Scanner limited=True", "Scanner global->china notify=True" }, notifier.Calls);
        }

        [Fact]
        public void CommonProductSettingsProvider_FillsMachineLicenseAndIntegrationSettings()
        {
            // The settings come back as an XML string, so the test parses it and reads each short
            // element name.
            var xml = XElement.Parse(new ProductSettingsProvider().GetSettings());

            // Each element traces to a source: l to the fake key type, pr to the processor count,
            // m to the memory helper, scom to the SCOM flag and ksc to the KSC history.
            Assert.Equal((int)LicenseKeyType.KT_SUBSCRIPTION, (int)xml.Element("l"));
            Assert.Equal(Environment.ProcessorCount, (int)xml.Element("pr"));
            Assert.Equal(MemoryHelper.GetTotalPhysicalMemory(), (ulong)xml.Element("m"));
            Assert.True((bool)xml.Element("scom"));
            Assert.Equal(3, (int)xml.Element("ksc"));
        }

        /// <summary>
        /// Returns the result fixed at construction whatever statistics it is given, so the
        /// wrapper's success and failure paths can be driven apart.
        /// </summary>
        private sealed class Sender : IZufLightStatisticsSender
        {
            private readonly bool _result;

            public Sender(bool result) => _result = result;

            public bool TrySend(ZufLightStatistics statistics) => _result;
        }

        /// <summary>
        /// Keeps only the event type and drops the event object, which is all the assertions
        /// compare.
        /// </summary>
        private sealed class RecordingPublisher : IReactiveEventPublisher<ZufLightStatisticsEvents>
        {
            public List<ZufLightStatisticsEvents> Events { get; } = new List<ZufLightStatisticsEvents>();

            public void Publish(ZufLightStatisticsEvents eventType, object eventObject) => Events.Add(eventType);
        }

        /// <summary>
        /// Records each notifier call as one formatted string, so a whole sequence of calls is
        /// checked with a single equality.
        /// </summary>
        private sealed class RecordingNotifier : IKsnStateChangeNotifier
        {
            public List<string> Calls { get; } = new List<string>();

            public void KsnLimitedStateChanged(string component, bool isInLimitedState) => Calls.Add($"{component} limited={isInLimitedState}");

            public void KsnSegmentStateChanged(string component, string oldSegmentName, string newSegmentName, bool needToNotifyUser) =>
                Calls.Add($"{component} {oldSegmentName}->{newSegmentName} notify={needToNotifyUser}");
        }

        /// <summary>
        /// Implements both provider interfaces, so one class feeds the licensing and integration
        /// arguments of the base constructor.
        /// </summary>
        private sealed class ProductState : ILicensingStatusProvider, IIntegrationWithExternalServicesHistoryProvider
        {
            public LicensingStatusInfo2 GetLicensingStatusInfo() =>
                new LicensingStatusInfo2 { ActiveKey = new LicenseKeyInfo2 { Type = LicenseKeyType.KT_SUBSCRIPTION } };

            public bool GetAndResetIsScomUsedFlag() => true;

            public int GetAndResetKscUsageHistory() => 3;
        }

        /// <summary>
        /// Serializes with the framework XmlSerializer into a StringWriter and returns the text
        /// written.
        /// </summary>
        private sealed class XmlTextSerializer : IXmlSerializer
        {
            public string Serialize<T>(T value)
            {
                using (var writer = new StringWriter())
                {
                    new XmlSerializer(typeof(T)).Serialize(writer, value);
                    return writer.ToString();
                }
            }
        }

        /// <summary>
        /// Hands the base class an empty info object, which the base fills from the providers
        /// passed to its constructor.
        /// </summary>
        private sealed class ProductSettingsProvider : CommonProductSettingsZufStatisticsProvider
        {
            public ProductSettingsProvider()
                : base(new ProductState(), new XmlTextSerializer(), new ProductState())
            {
            }

            protected override CommonProductStatisticAdditionalInfo CreateProductSettings() => new CommonProductStatisticAdditionalInfo();
        }
    }
}
