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
        public void LoggingZufLightStatisticsSender_PublishesKindEventAndAllowedEventOnlyOnSuccess()
        {
            var publisher = new RecordingPublisher();
            var statistics = new ZufLightStatistics { FailureKind = FailureKind.FK_HANG };

            Assert.True(new LoggingZufLightStatisticsSender(new Sender(true), publisher).TrySend(statistics));
            Assert.False(new LoggingZufLightStatisticsSender(new Sender(false), publisher).TrySend(statistics));

            Assert.Equal(new[] { ZufLightStatisticsEvents.HangStatisticsSent, ZufLightStatisticsEvents.StatisticsWasAllowedByConfiguration, ZufLightStatisticsEvents.HangStatisticsSent }, publisher.Events.ToArray());
            Assert.All(publisher.Objects, published => Assert.Same(statistics, published));
        }

        [Fact]
        public void LoggingZufLightStatisticsSender_UnknownKindThrows()
        {
            var sender = new LoggingZufLightStatisticsSender(new Sender(true), new RecordingPublisher());

            Assert.Throws<InvalidEnumValueException>(() => sender.TrySend(new ZufLightStatistics { FailureKind = (FailureKind)100 }));
        }

        [Fact]
        public void KsnPathProvider_GivesDataPathAndProductConfigNames()
        {
            var provider = new KsnPathProvider("/var/ksn", new KsnProductInfo("discovery.cfg", "client.pack", "helper.pack"));

            Assert.Equal(new[] { "/var/ksn", "/var/ksn", "ksncliwin32keys.dat", "discovery.cfg", "client.pack", "helper.pack" },
                new[] { provider.KsnDataPath, provider.KsnConfigPath, provider.KsnClientKeysFileNameVariable, provider.DiscoveryKsnConfigFileName, provider.KsnClientPackedConfigFileNameVariable, provider.KsnHelpPackedFileNameVariable });
        }

        [Fact]
        public void KsnStateChangeHandler_TellsNotifierWithItsComponent()
        {
            var notifier = new RecordingNotifier();
            var handler = new KsnStateChangeHandler("Scanner", notifier);

            handler.KsnStateChanged(true);
            handler.KsnSegmentChanged("global", "china", true);

            Assert.Equal(new[] { "Scanner limited=True", "Scanner global->china notify=True" }, notifier.Calls);
        }

        [Fact]
        public void CommonProductSettingsProvider_FillsMachineLicenseAndIntegrationSettings()
        {
            var licensing = new Licensing(new LicensingStatusInfo2 { ActiveKey = new LicenseKeyInfo2 { Type = LicenseKeyType.KT_SUBSCRIPTION } });

            var xml = XElement.Parse(new ProductSettingsProvider(licensing, new History()).GetSettings());

            Assert.Equal((int)LicenseKeyType.KT_SUBSCRIPTION, (int)xml.Element("l"));
            Assert.Equal(Environment.ProcessorCount, (int)xml.Element("pr"));
            Assert.Equal(MemoryHelper.GetTotalPhysicalMemory(), (ulong)xml.Element("m"));
            Assert.True((bool)xml.Element("ap"));
            Assert.True((bool)xml.Element("scom"));
            Assert.Equal(3, (int)xml.Element("ksc"));
        }

        private sealed class Sender : IZufLightStatisticsSender
        {
            private readonly bool _result;

            public Sender(bool result) => _result = result;

            public bool TrySend(ZufLightStatistics statistics) => _result;
        }

        private sealed class RecordingPublisher : IReactiveEventPublisher<ZufLightStatisticsEvents>
        {
            public List<ZufLightStatisticsEvents> Events { get; } = new List<ZufLightStatisticsEvents>();

            public List<object> Objects { get; } = new List<object>();

            public void Publish(ZufLightStatisticsEvents eventType, object eventObject)
            {
                Events.Add(eventType);
                Objects.Add(eventObject);
            }
        }

        private sealed class RecordingNotifier : IKsnStateChangeNotifier
        {
            public List<string> Calls { get; } = new List<string>();

            public void KsnLimitedStateChanged(string component, bool isInLimitedState) => Calls.Add($"{component} limited={isInLimitedState}");

            public void KsnSegmentStateChanged(string component, string oldSegmentName, string newSegmentName, bool needToNotifyUser) =>
                Calls.Add($"{component} {oldSegmentName}->{newSegmentName} notify={needToNotifyUser}");
        }

        private sealed class Licensing : ILicensingStatusProvider
        {
            private readonly LicensingStatusInfo2 _status;

            public Licensing(LicensingStatusInfo2 status) => _status = status;

            public LicensingStatusInfo2 GetLicensingStatusInfo() => _status;
        }

        private sealed class History : IIntegrationWithExternalServicesHistoryProvider
        {
            public bool GetAndResetIsScomUsedFlag() => true;

            public int GetAndResetKscUsageHistory() => 3;
        }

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

        private sealed class ProductSettingsProvider : CommonProductSettingsZufStatisticsProvider
        {
            public ProductSettingsProvider(ILicensingStatusProvider licensing, IIntegrationWithExternalServicesHistoryProvider history)
                : base(licensing, new XmlTextSerializer(), history)
            {
            }

            protected override CommonProductStatisticAdditionalInfo CreateProductSettings() => new CommonProductStatisticAdditionalInfo { AntiphishingEnabled = true };
        }
    }
}
