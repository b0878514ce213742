/*
 * Mutable key description; a property left unset keeps its default, so Type is KT_ABSENT (0), the
 * dates are DateTime.MinValue, the numbers are 0 and the strings are null.
 */
using System;

namespace Enterprise.Eka.Interfaces.Licensing
{
    /// <summary>
    /// Information about one license key (or activation ticket) of the product.
    /// </summary>
    [Serializable]
    public sealed class LicenseKeyInfo2
    {
        public LicenseKeyType Type { get; set; }

        public string ProductName { get; set; }

        public string PositionCode { get; set; }

        public DateTime LicenseExpirationDate { get; set; }

        public int DaysTillExpirationDate { get; set; }

        public string Owner { get; set; }

        public int LicensesCount { get; set; }

        public string SerialNumber { get; set; }

        public bool IsInstalled { get; set; }

        public int LifeSpan { get; set; }

        public bool IsActivationTicket { get; set; }

        public DateTime CreationDate { get; set; }

        public string SubscriptionInfo { get; set; }
    }
}
