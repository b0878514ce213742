/*
 * Maps each LicenseKeyType value to its display text for EnumLocalizer. All but one of the texts
 * come from the resource provider. KT_USB gets a fixed literal string that does not pass through
 * resources.
 */
using System.Collections.Generic;
using Enterprise.Common.Localizing;
using Enterprise.Eka.Interfaces.Licensing;

namespace Enterprise.Common.Licensing
{
    public sealed class LicenseKeyTypeEnumLocalizer : EnumLocalizer<LicenseKeyType>
    {
        /// <summary>
        /// Builds a new dictionary and reads every resource string on each call, so the texts
        /// follow the provider passed in.
        /// </summary>
        public override IDictionary<LicenseKeyType, string> GetLocalizedValuesDictionary(IResourceProvider resourceProvider)
        {
            // Key types missing from this initializer get no entry, so adding an enum member needs
            // a pair here.
            return new Dictionary<LicenseKeyType, string>
            {
                {
                    LicenseKeyType.KT_ABSENT,
                    resourceProvider.GetString_Licensing_KeyTypeAbsent()
                },
                {
                    LicenseKeyType.KT_BETA,
                    resourceProvider.GetString_Licensing_KeyTypeBeta()
                },
                {
                    LicenseKeyType.KT_COMMERCIAL,
                    resourceProvider.GetString_Licensing_KeyTypeCommercial()
                },
                {
                    LicenseKeyType.KT_OEM,
                    resourceProvider.GetString_Licensing_KeyTypeOEM()
                },
                {
                    LicenseKeyType.KT_SUBSCRIPTION,
                    resourceProvider.GetString_Licensing_KeyTypeSubscription()
                },
                {
                    LicenseKeyType.KT_SUBSCRIPTIONPROTECTION,
                    resourceProvider.GetString_Licensing_KeyTypeSubscriptionProtection()
                },
                {
                    LicenseKeyType.KT_TEST,
                    resourceProvider.GetString_Licensing_KeyTypeTest()
                },
                {
                    LicenseKeyType.KT_TRIAL,
                    resourceProvider.GetString_Licensing_KeyTypeTrial()
                },
                {
                    LicenseKeyType.KT_USB, //not used in KSE/KSH/KS365
                    "not used in KSE/KSH/KS365"
                }
            };
        }
    }
}
