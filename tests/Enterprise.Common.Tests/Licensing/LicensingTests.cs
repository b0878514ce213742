/*
 * Tests the licensing localizers and status helpers. Most localized strings go through an echo
 * provider that returns each resource name in brackets, so an assertion shows which resource key a
 * value maps to without any real resources. A dictionary-backed provider covers the one case that
 * needs format strings. A status fake whose methods all throw, paired with a list logger, covers
 * the error path of the bases-status helpers.
 */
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
        /// <summary>
        /// Stateless, so one shared instance serves every test.
        /// </summary>
        private static readonly IResourceProvider Echo = new EchoResourceProvider();

        /// <summary>
        /// Checks that the localizer maps every value of the enum, neither more nor fewer, and that
        /// one sample value maps to the expected bracketed key.
        /// </summary>
        private static void AssertLocalizes<T>(EnumLocalizer<T> localizer, T value, string expected) where T : struct
        {
            var dictionary = localizer.GetLocalizedValuesDictionary(Echo);

            // Distinct is needed because Enum.GetValues lists members that share a number once
            // each, while dictionary keys cannot repeat. Ordering both sides makes the comparison
            // independent of order.
            Assert.Equal(Enum.GetValues(typeof(T)).Cast<T>().Distinct().OrderBy(key => key), dictionary.Keys.OrderBy(key => key));
            Assert.Equal(expected, dictionary[value]);
        }

        [Fact]
        public void EnumLocalizers_MapEveryValue()
        {
            AssertLocalizes(new LicenseOperationStatusCodeEnumLocalizer(), LicenseOperationStatusCode.ErrorCantRegKeyBadSignNew, "[Licensing_CantRegSignError]");
            AssertLocalizes(new LicenseKeyTypeEnumLocalizer(), LicenseKeyType.KT_SUBSCRIPTIONPROTECTION, "[Licensing_KeyTypeSubscriptionProtection]");
            AssertLocalizes(new FunctionalityLevelEnumLocalizer(), FunctionalityLevel.FFL_FULL, "[Licensing_FunctionalityLevelFullFunctionality]");
            AssertLocalizes(new InvalidityReasonEnumLocalizer(), InvalidityReason.KeyIsInGracePeriodToActivate, "[Licensing_ActivationKeyGracePeriodStatus]");
        }

        [Fact]
        public void LocalizationHelpers_ExpirationDateNotInstalledUnlimitedOrDate_RefreshTicketErrorStatus()
        {
            var date = new DateTime(2027, 3, 1);

            // A key that is not installed gives the empty-date text even when a real date is
            // passed.
            Assert.Equal("[Licensing_EmptyExpirationDate]", LicensingLocalizationHelpers.GetExpirationDateString(false, date, Echo));
            // An installed key dated DateTime.MaxValue counts as unlimited instead of being
            // printed.
            Assert.Equal("[Licensing_UnlimitedExpirationDate]", LicensingLocalizationHelpers.GetExpirationDateString(true, DateTime.MaxValue, Echo));
            // Any other date is printed in the current culture's short date format.
            Assert.Equal(date.ToShortDateString(), LicensingLocalizationHelpers.GetExpirationDateString(true, date, Echo));

            var resources = new TestResourceProvider(new Dictionary<string, object>
            {
                { "Licensing_LastTicketRefreshResult", "Last refresh: {0}" },
                { "Licensing_DaysTillTicketExpiration", "Days left: {0}" },
                { "Licensing_CouldNotConnect", "no connection" }
            });

            // The status code selects the CouldNotConnect text, which fills the first line. The
            // day count 3 fills the second line, and the two lines are joined with a bare "\n".
            Assert.Equal("Last refresh: no connection\nDays left: 3", LicensingLocalizationHelpers.GetRefreshTicketErrorStatus(resources, LicenseOperationStatusCode.CouldNotConnect, 3));
        }

        [Fact]
        public void LicensingStatusInfo_FullyFunctionalAndExpiryNearTicket()
        {
            // Ticket days 30 and key days 26, a gap of 4, count as near. The second state below
            // widens the gap to 5 and also lowers the functionality level.
            var status = new LicensingStatusInfo2 { FunctionalityLevel = FunctionalityLevel.Full, DaysTillExpirationDate = 30, ActiveKey = new LicenseKeyInfo2 { DaysTillExpirationDate = 26 } };
            Assert.True(status.IsFullyFunctional());
            Assert.True(status.IsLicenseExpiredNearTheTicketExpired());

            status.FunctionalityLevel = FunctionalityLevel.WithoutUpdates;
            status.ActiveKey.DaysTillExpirationDate = 25;
            Assert.False(status.IsFullyFunctional());
            Assert.False(status.IsLicenseExpiredNearTheTicketExpired());
        }

        [Fact]
        public void LicenseKeyInfo_TicketNotForResaleAndKes_ToDeprecatedCopiesStatusAndBothKeys()
        {
            // The two keys differ in installed state, position code suffix and product name, and
            // every predicate is false for the second one.
            var key = new LicenseKeyInfo2 { IsInstalled = true, IsActivationTicket = true, SerialNumber = "A-1", PositionCode = "KL4867AAFSN", ProductName = "Enterprise Endpoint Security" };
            var other = new LicenseKeyInfo2 { IsActivationTicket = true, PositionCode = "KL4867AAFS", ProductName = "Enterprise Server Security" };

            Assert.True(key.IsActivationTicketInstalled());
            Assert.True(key.IsNotForResale());
            Assert.True(key.IsKesLicense());
            Assert.False(other.IsActivationTicketInstalled() || other.IsNotForResale() || other.IsKesLicense());

            // Conversion copies the invalidity reason and both keys, and each key carries its own
            // not-for-resale flag.
            var deprecated = new LicensingStatusInfo2 { ActiveKey = key, AdditionalKey = other, InvalidityReason = InvalidityReason.Expired }.ToDeprecated();

            Assert.Equal(InvalidityReason.Expired, deprecated.InvalidityReason);
            Assert.Equal(("A-1", true), (deprecated.ActiveKey.SerialNumber, deprecated.ActiveKey.IsNotForResale));
            Assert.False(deprecated.AdditionalKey.IsNotForResale);
        }

        [Fact]
        public void BasesStatus_ThrowingStatusIsLoggedAndAnsweredWithNullOrEmpty()
        {
            var logger = new ListLogger();

            // Each throwing call is answered with null or an empty sequence and logs the exception
            // message once, which gives two matching messages.
            Assert.Null(new ThrowingBasesStatus().GetIssueDateOrNull(logger));
            Assert.Empty(new ThrowingBasesStatus().GetBlackListFileNamesOrEmpty(logger));
            Assert.Equal(2, logger.Messages.Count(message => message.Contains("bases are being updated")));
        }

        /// <summary>
        /// Both members throw, so every helper reaching them takes its error path.
        /// </summary>
        private sealed class ThrowingBasesStatus : IBasesStatus
        {
            public DateTime GetIssueDate() => throw new InvalidOperationException("bases are being updated");

            public IEnumerable<string> GetBlackListFileNames() => throw new InvalidOperationException("bases are being updated");
        }
    }
}
