using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.AI.Interfaces;
using Enterprise.Common.Licensing;
using Enterprise.Common.Localizing;
using Enterprise.Common.Tests.Core;
using Enterprise.Common.Tests.Localizing;
using Enterprise.Eka.Interfaces.Licensing;
using Xunit;

namespace Enterprise.Common.Tests.Licensing
{
    public class LicensingTests
    {
        private static readonly IResourceProvider Echo = new EchoResourceProvider();

        private static void AssertCoversEveryValue<T>(IDictionary<T, string> dictionary) where T : struct
        {
            Assert.Equal(Enum.GetValues(typeof(T)).Cast<T>().Distinct().OrderBy(value => value), dictionary.Keys.OrderBy(value => value));
        }

        [Fact]
        public void LicenseOperationStatusCodeLocalizer_MapsEveryCode()
        {
            var dictionary = new LicenseOperationStatusCodeEnumLocalizer().GetLocalizedValuesDictionary(Echo);

            AssertCoversEveryValue(dictionary);
            Assert.Equal("[Licensing_CantRegSignError]", dictionary[LicenseOperationStatusCode.ErrorCantRegKeyBadSignNew]);
            Assert.Equal("[Licensing_ServerV1Required]", dictionary[LicenseOperationStatusCode.InvalidODSResponse]);
        }

        [Fact]
        public void LicenseKeyTypeLocalizer_MapsEveryType()
        {
            var dictionary = new LicenseKeyTypeEnumLocalizer().GetLocalizedValuesDictionary(Echo);

            AssertCoversEveryValue(dictionary);
            Assert.Equal("[Licensing_KeyTypeSubscriptionProtection]", dictionary[LicenseKeyType.KT_SUBSCRIPTIONPROTECTION]);
        }

        [Fact]
        public void FunctionalityLevelLocalizer_MapsEveryLevel_FflFullIsFull()
        {
            var dictionary = new FunctionalityLevelEnumLocalizer().GetLocalizedValuesDictionary(Echo);

            AssertCoversEveryValue(dictionary);
            Assert.Equal("[Licensing_FunctionalityLevelFullFunctionality]", dictionary[FunctionalityLevel.FFL_FULL]);
        }

        [Fact]
        public void InvalidityReasonLocalizer_MapsEveryReason()
        {
            var dictionary = new InvalidityReasonEnumLocalizer().GetLocalizedValuesDictionary(Echo);

            AssertCoversEveryValue(dictionary);
            Assert.Equal("[Licensing_ActivationKeyGracePeriodStatus]", dictionary[InvalidityReason.KeyIsInGracePeriodToActivate]);
        }

        [Fact]
        public void ExpirationDateString_NotInstalledUnlimitedOrDate()
        {
            var date = new DateTime(2027, 3, 1);

            Assert.Equal("[Licensing_EmptyExpirationDate]", LicensingLocalizationHelpers.GetExpirationDateString(false, date, Echo));
            Assert.Equal("[Licensing_UnlimitedExpirationDate]", LicensingLocalizationHelpers.GetExpirationDateString(true, DateTime.MaxValue, Echo));
            Assert.Equal(date.ToShortDateString(), LicensingLocalizationHelpers.GetExpirationDateString(true, date, Echo));
        }

        [Fact]
        public void RefreshTicketErrorStatus_HasLocalizedErrorAndDaysLeft()
        {
            var resources = new TestResourceProvider(new Dictionary<string, object>
            {
                { "Licensing_LastTicketRefreshResult", "Last refresh: {0}" },
                { "Licensing_DaysTillTicketExpiration", "Days left: {0}" },
                { "Licensing_CouldNotConnect", "no connection" }
            });

            Assert.Equal("Last refresh: no connection\nDays left: 3", LicensingLocalizationHelpers.GetRefreshTicketErrorStatus(resources, LicenseOperationStatusCode.CouldNotConnect, 3));
        }

        [Fact]
        public void LicensingStatusInfo_FullyFunctionalAndExpiryNearTicket()
        {
            var status = new LicensingStatusInfo2 { FunctionalityLevel = FunctionalityLevel.Full, DaysTillExpirationDate = 30, ActiveKey = new LicenseKeyInfo2 { DaysTillExpirationDate = 26 } };
            Assert.True(status.IsFullyFunctional());
            Assert.True(status.IsLicenseExpiredNearTheTicketExpired());

            status.FunctionalityLevel = FunctionalityLevel.WithoutUpdates;
            status.ActiveKey.DaysTillExpirationDate = 25;
            Assert.False(status.IsFullyFunctional());
            Assert.False(status.IsLicenseExpiredNearTheTicketExpired());
        }

        [Fact]
        public void LicenseKeyInfo_TicketNotForResaleAndKes()
        {
            var key = new LicenseKeyInfo2 { IsInstalled = true, IsActivationTicket = true, PositionCode = "KL4867AAFSN", ProductName = "Enterprise Endpoint Security" };
            Assert.True(key.IsActivationTicketInstalled());
            Assert.True(key.IsNotForResale());
            Assert.True(key.IsKesLicense());

            var other = new LicenseKeyInfo2 { IsInstalled = false, IsActivationTicket = true, PositionCode = "KL4867AAFS", ProductName = "Enterprise Server Security" };
            Assert.False(other.IsActivationTicketInstalled());
            Assert.False(other.IsNotForResale());
            Assert.False(other.IsKesLicense());
        }

        [Fact]
        public void ToDeprecated_CopiesStatusAndBothKeys()
        {
            var status = new LicensingStatusInfo2
            {
                ActiveKey = new LicenseKeyInfo2 { Type = LicenseKeyType.KT_COMMERCIAL, SerialNumber = "A-1", PositionCode = "KL4867AAFSN" },
                AdditionalKey = new LicenseKeyInfo2 { Type = LicenseKeyType.KT_TRIAL, PositionCode = "KL4867AAFSR" },
                DaysTillGracePeriodExpiration = 7, InvalidityReason = InvalidityReason.Expired, IsUpdateAllowed = true
            };

            var deprecated = status.ToDeprecated();

            Assert.Equal((7, InvalidityReason.Expired, true), (deprecated.DaysTillGracePeriodExpiration, deprecated.InvalidityReason, deprecated.IsUpdateAllowed));
            Assert.Equal((LicenseKeyType.KT_COMMERCIAL, "A-1", true), (deprecated.ActiveKey.Type, deprecated.ActiveKey.SerialNumber, deprecated.ActiveKey.IsNotForResale));
            Assert.Equal((LicenseKeyType.KT_TRIAL, false), (deprecated.AdditionalKey.Type, deprecated.AdditionalKey.IsNotForResale));
        }

        [Fact]
        public void BasesStatus_ThrowingStatusIsLoggedAndAnsweredWithNullOrEmpty()
        {
            var logger = new ListLogger();

            Assert.Null(new ThrowingBasesStatus().GetIssueDateOrNull(logger));
            Assert.Empty(new ThrowingBasesStatus().GetBlackListFileNamesOrEmpty(logger));
            Assert.Equal(2, logger.Messages.Count(message => message.Contains("bases are being updated")));
        }

        private sealed class ThrowingBasesStatus : IBasesStatus
        {
            public DateTime GetIssueDate() => throw new InvalidOperationException("bases are being updated");

            public IEnumerable<string> GetBlackListFileNames() => throw new InvalidOperationException("bases are being updated");
        }
    }
}
