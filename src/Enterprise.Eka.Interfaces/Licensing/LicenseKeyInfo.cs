/*
 * Read-only description of one license key: the constructor sets every property once, and none can
 * change afterwards. Unlike LicenseKeyInfo2, it has IsNotForResale and lacks ProductName and
 * PositionCode.
 */
using System;

namespace Enterprise.Eka.Interfaces.Licensing
{
    /// <summary>
    /// The older form of <see cref="LicenseKeyInfo2"/>, kept for the callers that still take it.
    /// </summary>
    [Serializable]
    public sealed class LicenseKeyInfo
    {
        /// <summary>
        /// The arguments map one to one onto the properties, in order. Several share a type (three
        /// bools, three ints besides DaysTillExpirationDate's, two DateTimes), so two swapped
        /// positional arguments still compile.
        /// </summary>
        public LicenseKeyInfo(
            LicenseKeyType type,
            DateTime licenseExpirationDate,
            int daysTillExpirationDate,
            string owner,
            int licensesCount,
            string serialNumber,
            bool isInstalled,
            int lifeSpan,
            bool isActivationTicket,
            DateTime creationDate,
            string subscriptionInfo,
            bool isNotForResale)
        {
            Type = type;
            LicenseExpirationDate = licenseExpirationDate;
            DaysTillExpirationDate = daysTillExpirationDate;
            Owner = owner;
            LicensesCount = licensesCount;
            SerialNumber = serialNumber;
            IsInstalled = isInstalled;
            LifeSpan = lifeSpan;
            IsActivationTicket = isActivationTicket;
            CreationDate = creationDate;
            SubscriptionInfo = subscriptionInfo;
            IsNotForResale = isNotForResale;
        }

        public LicenseKeyType Type { get; }

        public DateTime LicenseExpirationDate { get; }

        /// <summary>
        /// Stored as given, not computed from LicenseExpirationDate, so the two agree only when the
        /// caller made them agree.
        /// </summary>
        public int DaysTillExpirationDate { get; }

        public string Owner { get; }

        public int LicensesCount { get; }

        public string SerialNumber { get; }

        public bool IsInstalled { get; }

        public int LifeSpan { get; }

        public bool IsActivationTicket { get; }

        public DateTime CreationDate { get; }

        public string SubscriptionInfo { get; }

        public bool IsNotForResale { get; }
    }
}
