/*
 * Adds helpers on LicensingStatusInfo2: a full-functionality check, a comparison of two expiration
 * day counts, and conversion to the older LicensingStatusInfo type.
 */
using Enterprise.Eka.Interfaces.Licensing;

namespace Enterprise.Common.Licensing
{
    public static class LicensingStatusInfoExtensions
    {
        public static bool IsFullyFunctional(this LicensingStatusInfo2 licensingStatusInfo)
        {
            // True only for FFL_FULL; every other level gives false.
            return licensingStatusInfo.FunctionalityLevel == FunctionalityLevel.FFL_FULL;
        }

        public static bool IsLicenseExpiredNearTheTicketExpired(this LicensingStatusInfo2 licensingStatusInfo)
        {
            // Compares the status-level days with the active key's days. For example, 30 and 27
            // give 3, which is less than 5, so the result is true. A negative difference is also
            // true.
            return licensingStatusInfo.DaysTillExpirationDate - licensingStatusInfo.ActiveKey.DaysTillExpirationDate < 5;
        }
        
        /// <summary>
        /// Copies the fields in constructor order and converts both keys with their own
        /// ToDeprecated.
        /// </summary>
        public static LicensingStatusInfo ToDeprecated(this LicensingStatusInfo2 value)
        {
            return new LicensingStatusInfo(
                value.ActiveKey.ToDeprecated(),
                value.AdditionalKey.ToDeprecated(),
                value.LicenseApplicationDate,
                value.LicenseExpirationDate,
                value.DaysTillExpirationDate,
                value.DaysTillGracePeriodExpiration,
                value.InvalidityReason,
                value.IsFunctional,
                value.IsUpdateAllowed);
        }
    }
}
