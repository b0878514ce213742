/*
 * Mutable licensing status whose keys are LicenseKeyInfo2 objects.
 */
using System;

namespace Enterprise.Eka.Interfaces.Licensing
{
    /// <summary>
    /// Licensing status of the product: its keys and what they allow.
    /// </summary>
    [Serializable]
    public sealed class LicensingStatusInfo2
    {
        public LicenseKeyInfo2 ActiveKey { get; set; }

        public LicenseKeyInfo2 AdditionalKey { get; set; }

        public DateTime LicenseApplicationDate { get; set; }

        public DateTime LicenseExpirationDate { get; set; }

        public int DaysTillExpirationDate { get; set; }

        public int DaysTillGracePeriodExpiration { get; set; }

        public InvalidityReason InvalidityReason { get; set; }

        /// <summary>
        /// Until it is set, this reads as None (0), while InvalidityReason reads as NoIssues (0)
        /// and both keys read as null.
        /// </summary>
        public FunctionalityLevel FunctionalityLevel { get; set; }

        public bool IsFunctional { get; set; }

        public bool IsUpdateAllowed { get; set; }
    }
}
