/*
 * Adds checks and a conversion on LicenseKeyInfo2. ToDeprecated copies its fields into the older
 * LicenseKeyInfo and supplies the not-for-resale flag computed here.
 */
using System.Linq;
using Enterprise.Eka.Interfaces.Licensing;

namespace Enterprise.Common.Licensing
{
	public static class LicenseKeyInfoExtensions
	{
		public static bool IsActivationTicketInstalled(this LicenseKeyInfo2 keyInfo)
		{
			return keyInfo.IsInstalled && keyInfo.IsActivationTicket;
		}

		public static bool IsNotForResale(this LicenseKeyInfo2 keyInfo)
		{
			// Tests the pattern of PositionCode: exactly 11 characters, starting "KL" and ending
			// with 'N'. For example, "KLxxxxxxxxN" passes, while a 10-character code returns false
			// before any index is read.
			return keyInfo.PositionCode.Length == 11 && keyInfo.PositionCode[0] == 'K' && keyInfo.PositionCode[1] == 'L' && keyInfo.PositionCode[10] == 'N';
		}

		public static bool IsKesLicense(this LicenseKeyInfo2 keyInfo)
		{
			return keyInfo.ProductName.Contains("Endpoint");
		}

		public static LicenseKeyInfo ToDeprecated(this LicenseKeyInfo2 value)
		{
			return new LicenseKeyInfo(value.Type, value.LicenseExpirationDate, value.DaysTillExpirationDate, value.Owner,
				value.LicensesCount, value.SerialNumber, value.IsInstalled, value.LifeSpan, value.IsActivationTicket, value.CreationDate, value.SubscriptionInfo, value.IsNotForResale());
		}
	}
}
