/*
 * Formats licensing values into localized display strings. It covers the expiration date and the
 * result of the last ticket refresh together with the days remaining. Status codes are translated
 * through LicenseOperationStatusCodeEnumLocalizer wrapped in a DictionaryBasedEnumValueLocalizer.
 */
using Enterprise.Common.Localizing;
using Enterprise.Eka.Interfaces.Licensing;
using System;

namespace Enterprise.Common.Licensing
{
    public static class LicensingLocalizationHelpers
    {
        public static string GetExpirationDateString(bool isLicenseInstalled, DateTime expirationDate, IResourceProvider resourceProvider)
        {
            // With no licence installed, the date argument is ignored.
            if (!isLicenseInstalled)
                return resourceProvider.GetString_Licensing_EmptyExpirationDate();
            // DateTime.MaxValue is shown as the unlimited text. Any other date uses the current
            // culture's short date format.
            return expirationDate == DateTime.MaxValue ? resourceProvider.GetString_Licensing_UnlimitedExpirationDate() : expirationDate.ToShortDateString();
        }

        public static string GetRefreshTicketErrorStatus(
            IResourceProvider resourceProvider,
            LicenseOperationStatusCode statusCode,
            int daysTillTicketExpiration)
        {
            // Gives two localized lines joined by "\n": the refresh result built from the status
            // code's text, then the day count, for example "7" for 7 days.
            return resourceProvider.GetString_Licensing_LastTicketRefreshResult(
                       GetLocalizedTicketUpdateError(resourceProvider, statusCode)) + "\n" +
                   resourceProvider.GetString_Licensing_DaysTillTicketExpiration(daysTillTicketExpiration.ToString());
        }

        public static string GetLocalizedTicketUpdateError(IResourceProvider resourceProvider, LicenseOperationStatusCode statusCode)
        {
            // A new localizer and dictionary are built on each call, so resource lookups repeat
            // every time.
            var statusCodeLocalizer = new DictionaryBasedEnumValueLocalizer<LicenseOperationStatusCode>(new LicenseOperationStatusCodeEnumLocalizer().GetLocalizedValuesDictionary(resourceProvider));

            return statusCodeLocalizer.GetLocalizedString(statusCode);
        }
    }
}
