/*
 * Read-only licensing status built from nine constructor values and holding two LicenseKeyInfo
 * objects. It has no FunctionalityLevel, which only LicensingStatusInfo2 carries.
 */
using System;

namespace Enterprise.Eka.Interfaces.Licensing
{
    /// <summary>
    /// The older form of <see cref="LicensingStatusInfo2"/>, kept for the callers that still take it.
    /// </summary>
    [Serializable]
    public sealed class LicensingStatusInfo
    {
        /// <summary>
        /// activeKey and additionalKey are stored as given, with no null check, so either property
        /// may be null.
        /// </summary>
        public LicensingStatusInfo(
            LicenseKeyInfo activeKey,
            LicenseKeyInfo additionalKey,
            DateTime licenseApplicationDate,
            DateTime licenseExpirationDate,
            int daysTillExpirationDate,
            int daysTillGracePeriodExpiration,
            InvalidityReason invalidityReason,
            bool isFunctional,
            bool isUpdateAllowed)
        {
            ActiveKey = activeKey;
            AdditionalKey = additionalKey;
            LicenseApplicationDate = licenseApplicationDate;
            LicenseExpirationDate = licenseExpirationDate;
            DaysTillExpirationDate = daysTillExpirationDate;
            DaysTillGracePeriodExpiration = daysTillGracePeriodExpiration;
            InvalidityReason = invalidityReason;
            IsFunctional = isFunctional;
            IsUpdateAllowed = isUpdateAllowed;
        }

        public LicenseKeyInfo ActiveKey { get; }

        public LicenseKeyInfo AdditionalKey { get; }

        public DateTime LicenseApplicationDate { get; }

        public DateTime LicenseExpirationDate { get; }

        public int DaysTillExpirationDate { get; }

        public int DaysTillGracePeriodExpiration { get; }

        public InvalidityReason InvalidityReason { get; }

        /// <summary>
        /// IsFunctional and IsUpdateAllowed are separate flags set by the caller; nothing here
        /// derives them from InvalidityReason or from the dates.
        /// </summary>
        public bool IsFunctional { get; }

        public bool IsUpdateAllowed { get; }
    }
}
