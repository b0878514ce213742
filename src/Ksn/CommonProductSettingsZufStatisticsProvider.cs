/*
 * Builds the product-settings statistics payload as an XML string. A derived class creates a
 * CommonProductStatisticAdditionalInfo with its own fields through CreateProductSettings.
 * FillCommonSettings then writes the hardware, licence-key and integration-usage fields.
 * GetSettings serializes the result with the injected IXmlSerializer. Because the common fields
 * are written after the subclass returns, they replace anything the subclass put in those same
 * properties.
 */
using Enterprise.Common.Helpers;
using Enterprise.Common.Licensing;
using Enterprise.Common.XmlSerialization;
using Enterprise.Eka.Interfaces.Licensing;
using System;
using System.Xml.Serialization;

namespace Enterprise.Common.Ksn
{
    /// <summary>
    /// The one- and few-letter XmlElement names set the element names in the serialized payload, so
    /// renaming any of them changes the output format.
    /// </summary>
    [Serializable]
    public class CommonProductStatisticAdditionalInfo
    {
        /// <summary>
        /// Stores the active key's LicenseKeyType as its numeric enum value, set by
        /// FillCommonSettings.
        /// </summary>
        [XmlElement("l")]
        public int BaseLicenseKeyType { get; set; }

        [XmlElement("pr")]
        public int ProcessorCount { get; set; }

        [XmlElement("m")]
        public ulong MemorySizeInMb { get; set; }

        [XmlElement("ap")]
        public bool AntiphishingEnabled { get; set; }

        [XmlElement("b")]
        public int BackupObjectsCount { get; set; }

        [XmlElement("scom")]
        public bool IsScomUsed { get; set; }

        [XmlElement("ksc")]
        public int KscUsageFlag { get; set; }
    }

    /// <summary>
    /// A subclass supplies only CreateProductSettings; every other step of GetSettings is fixed
    /// here.
    /// </summary>
    public abstract class CommonProductSettingsZufStatisticsProvider : IProductSettingsZufStatisticsProvider
    {
        private readonly IXmlSerializer _xmlSerializer;
        private readonly IIntegrationWithExternalServicesHistoryProvider _integrationWithExternalServicesHistoryProvider;

        protected CommonProductSettingsZufStatisticsProvider(ILicensingStatusProvider baseLicensingStatusProvider, IXmlSerializer xmlSerializer, IIntegrationWithExternalServicesHistoryProvider integrationWithExternalServicesHistoryProvider)
        {
            BaseLicensingStatusProvider = baseLicensingStatusProvider;
            _xmlSerializer = xmlSerializer;
            _integrationWithExternalServicesHistoryProvider = integrationWithExternalServicesHistoryProvider;
        }

        /// <summary>
        /// The returned object must not be null, because FillCommonSettings assigns its properties
        /// directly.
        /// </summary>
        protected abstract CommonProductStatisticAdditionalInfo CreateProductSettings();

        public string GetSettings()
        {
            return _xmlSerializer.Serialize(
                FillCommonSettings(CreateProductSettings()));
        }

        /// <summary>
        /// Exposed as protected so that subclasses can read licence data in CreateProductSettings.
        /// </summary>
        protected ILicensingStatusProvider BaseLicensingStatusProvider { get; }

        private CommonProductStatisticAdditionalInfo FillCommonSettings(CommonProductStatisticAdditionalInfo additionalInfo)
        {
            additionalInfo.MemorySizeInMb = MemoryHelper.GetTotalPhysicalMemory();
            additionalInfo.ProcessorCount = Environment.ProcessorCount;
            // The key type is cast to int to fit the int property, so the payload carries the
            // enum's number rather than its name.
            additionalInfo.BaseLicenseKeyType = (int)BaseLicensingStatusProvider.GetLicensingStatusInfo().ActiveKey.Type;
            // This and the next line call the provider's GetAndReset methods, so each GetSettings
            // call also invokes those methods on the shared history provider.
            additionalInfo.IsScomUsed = _integrationWithExternalServicesHistoryProvider.GetAndResetIsScomUsedFlag();
            additionalInfo.KscUsageFlag = _integrationWithExternalServicesHistoryProvider.GetAndResetKscUsageHistory();

            return additionalInfo;
        }
    }
}
