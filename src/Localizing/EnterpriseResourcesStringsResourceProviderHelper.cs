/*
 * Fetches string resources from an IResourceProvider through extension methods that each pass one
 * fixed literal key and cast the result with as. Four accessors also fill a single placeholder
 * through string.Format in the current culture; the rest return the stored text unchanged.
 */
using System.Globalization;

namespace Enterprise.Common.Localizing
{
    /// <summary>
    /// Accessors of the string resources that the library reads; each reads the resource named after it.
    /// </summary>
    public static class EnterpriseResourcesStringsResourceProviderHelper
    {
        /// <summary>
        /// The one key in this class outside the Licensing and Logging groups; no argument is
        /// inserted.
        /// </summary>
        public static string GetString_AdObjectsList_ObjectCannotBeResolved(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("AdObjectsList_ObjectCannotBeResolved") as string;
        }

        /// <summary>
        /// A resource stored under this key that is not a string makes the as cast return null
        /// instead of throwing.
        /// </summary>
        public static string GetString_Licensing_ActivationAttemptsExhausted(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_ActivationAttemptsExhausted") as string;
        }

        /// <summary>
        /// Called on a null provider, this extension method throws NullReferenceException at the
        /// GetResource call.
        /// </summary>
        public static string GetString_Licensing_ActivationCodeBlocked(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_ActivationCodeBlocked") as string;
        }

        /// <summary>
        /// Nothing is cached, so each call asks the provider again and sees its current content.
        /// </summary>
        public static string GetString_Licensing_ActivationCodeDoesNotMatch(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_ActivationCodeDoesNotMatch") as string;
        }

        /// <summary>
        /// The literal key, not the method name, decides the lookup; renaming the method leaves the
        /// key as it is.
        /// </summary>
        public static string GetString_Licensing_ActivationCountLimitIsReached(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_ActivationCountLimitIsReached") as string;
        }

        /// <summary>
        /// Returned without formatting, so any braces in this text reach the caller literally.
        /// </summary>
        public static string GetString_Licensing_ActivationKeyGracePeriodStatus(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_ActivationKeyGracePeriodStatus") as string;
        }

        /// <summary>
        /// Shares the Licensing_Activation prefix with the five accessors above it.
        /// </summary>
        public static string GetString_Licensing_ActivationPeriodExpired(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_ActivationPeriodExpired") as string;
        }

        /// <summary>
        /// Key Licensing_BlackListCorrupted has a capital L, unlike
        /// Licensing_CantRegKeyBlacklisted; the literal is passed exactly as written.
        /// </summary>
        public static string GetString_Licensing_BlackListCorrupted(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_BlackListCorrupted") as string;
        }

        /// <summary>
        /// Named like Licensing_InvalidityReasonCantBeUsedAsReserved, which is a separate key with
        /// its own text.
        /// </summary>
        public static string GetString_Licensing_CantBeUsedAsReserved(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_CantBeUsedAsReserved") as string;
        }

        /// <summary>
        /// First of the Licensing_CantReg keys, many of whose names pair with InvalidityReason keys
        /// further down.
        /// </summary>
        public static string GetString_Licensing_CantRegBetaKeyForRelease(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_CantRegBetaKeyForRelease") as string;
        }

        /// <summary>
        /// Pairs by name with Licensing_InvalidityReasonConflictsWithCommercial; the two are
        /// fetched independently.
        /// </summary>
        public static string GetString_Licensing_CantRegConflictsWithCommercial(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_CantRegConflictsWithCommercial") as string;
        }

        /// <summary>
        /// Reads Licensing_CantRegExpiredNonCommercialKey with no value to insert.
        /// </summary>
        public static string GetString_Licensing_CantRegExpiredNonCommercialKey(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_CantRegExpiredNonCommercialKey") as string;
        }

        /// <summary>
        /// First of the CantReg keys about reserve keys; Licensing_CantRegNonValidReserveKey and
        /// Licensing_CantRegReserveKeyExpiredBeforeActive follow.
        /// </summary>
        public static string GetString_Licensing_CantRegExpiredReserveKey(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_CantRegExpiredReserveKey") as string;
        }

        /// <summary>
        /// Spelled Blacklisted, while the matching InvalidityReason key spells BlackListed; each
        /// lookup uses its own literal.
        /// </summary>
        public static string GetString_Licensing_CantRegKeyBlacklisted(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_CantRegKeyBlacklisted") as string;
        }

        /// <summary>
        /// Pairs by name with Licensing_InvalidityReasonKeyCreationDateInvalid, a separate
        /// resource.
        /// </summary>
        public static string GetString_Licensing_CantRegKeyCreationDateInvalid(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_CantRegKeyCreationDateInvalid") as string;
        }

        /// <summary>
        /// Pairs by name with Licensing_InvalidityReasonKeyInstallDateInvalid; same shape as the
        /// creation-date accessor.
        /// </summary>
        public static string GetString_Licensing_CantRegKeyInstallDateInvalid(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_CantRegKeyInstallDateInvalid") as string;
        }

        /// <summary>
        /// Counterpart of Licensing_CantRegBetaKeyForRelease, with beta and release swapped in the
        /// key.
        /// </summary>
        public static string GetString_Licensing_CantRegNonBetaForBeta(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_CantRegNonBetaForBeta") as string;
        }

        /// <summary>
        /// Reads Licensing_CantRegNonValidReserveKey, the second of the CantReg reserve-key texts.
        /// </summary>
        public static string GetString_Licensing_CantRegNonValidReserveKey(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_CantRegNonValidReserveKey") as string;
        }

        /// <summary>
        /// Third CantReg reserve-key text; like the others it takes no value to insert.
        /// </summary>
        public static string GetString_Licensing_CantRegReserveKeyExpiredBeforeActive(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_CantRegReserveKeyExpiredBeforeActive") as string;
        }

        /// <summary>
        /// Reads Licensing_CantRegSecondTrial; no InvalidityReason key carries the same ending.
        /// </summary>
        public static string GetString_Licensing_CantRegSecondTrial(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_CantRegSecondTrial") as string;
        }

        /// <summary>
        /// Reads Licensing_CantRegSignError, passing the key exactly as written here.
        /// </summary>
        public static string GetString_Licensing_CantRegSignError(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_CantRegSignError") as string;
        }

        /// <summary>
        /// Pairs by name with Licensing_InvalidityReasonSubscriptionAsReserved, whose key lacks the
        /// CantReg and Key parts.
        /// </summary>
        public static string GetString_Licensing_CantRegSubscriptionKeyAsReserved(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_CantRegSubscriptionKeyAsReserved") as string;
        }

        /// <summary>
        /// Pairs by name with Licensing_InvalidityReasonTrialPeriodIsOver, a separate resource.
        /// </summary>
        public static string GetString_Licensing_CantRegTrialPeriodIsOver(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_CantRegTrialPeriodIsOver") as string;
        }

        /// <summary>
        /// Starts with CantReplace, not CantReg, so it sorts after that group of keys.
        /// </summary>
        public static string GetString_Licensing_CantReplaceValidKeyWithExpired(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_CantReplaceValidKeyWithExpired") as string;
        }

        /// <summary>
        /// Reads Licensing_CouldNotConnect without any argument to insert.
        /// </summary>
        public static string GetString_Licensing_CouldNotConnect(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_CouldNotConnect") as string;
        }

        /// <summary>
        /// Reads Licensing_CouldNotResolveProxy, fetched separately from the connection text above.
        /// </summary>
        public static string GetString_Licensing_CouldNotResolveProxy(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_CouldNotResolveProxy") as string;
        }

        /// <summary>
        /// First formatting accessor: daysTillTicketExpiration fills {0}; when the as cast yields
        /// null, string.Format throws ArgumentNullException, and a {1} in the stored text throws
        /// FormatException.
        /// </summary>
        public static string GetString_Licensing_DaysTillTicketExpiration(this IResourceProvider resourceProvider, string daysTillTicketExpiration)
        {
            return string.Format(CultureInfo.CurrentCulture, resourceProvider.GetResource("Licensing_DaysTillTicketExpiration") as string, daysTillTicketExpiration);
        }

        /// <summary>
        /// Back to plain text: Licensing_EmptyExpirationDate is returned without formatting.
        /// </summary>
        public static string GetString_Licensing_EmptyExpirationDate(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_EmptyExpirationDate") as string;
        }

        /// <summary>
        /// Differs from Licensing_InvalidityReasonExpiredAsReserve only by the InvalidityReason
        /// part of the key.
        /// </summary>
        public static string GetString_Licensing_ExpiredAsReserve(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_ExpiredAsReserve") as string;
        }

        /// <summary>
        /// First of four Licensing_FunctionalityLevel keys; the accessors here are ordered
        /// alphabetically by key.
        /// </summary>
        public static string GetString_Licensing_FunctionalityLevelFullFunctionality(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_FunctionalityLevelFullFunctionality") as string;
        }

        /// <summary>
        /// The key says Function, not Functionality, after the Licensing_FunctionalityLevel prefix.
        /// </summary>
        public static string GetString_Licensing_FunctionalityLevelFunctionWithoutUpdates(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_FunctionalityLevelFunctionWithoutUpdates") as string;
        }

        /// <summary>
        /// Reads Licensing_FunctionalityLevelNoFeatures with no argument.
        /// </summary>
        public static string GetString_Licensing_FunctionalityLevelNoFeatures(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_FunctionalityLevelNoFeatures") as string;
        }

        /// <summary>
        /// Last functionality-level text, key Licensing_FunctionalityLevelOnlyUpdates.
        /// </summary>
        public static string GetString_Licensing_FunctionalityLevelOnlyUpdates(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_FunctionalityLevelOnlyUpdates") as string;
        }

        /// <summary>
        /// Reads Licensing_GetDateError; returned as stored, with no placeholder filled.
        /// </summary>
        public static string GetString_Licensing_GetDateError(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_GetDateError") as string;
        }

        /// <summary>
        /// Reads Licensing_GetTrustedCa; the key ends in Ca with a lowercase a.
        /// </summary>
        public static string GetString_Licensing_GetTrustedCa(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_GetTrustedCa") as string;
        }

        /// <summary>
        /// Pairs by name with Licensing_InvalidityReasonInconsistentUpdate; both are separate
        /// resources.
        /// </summary>
        public static string GetString_Licensing_InconsistentUpdate(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_InconsistentUpdate") as string;
        }

        /// <summary>
        /// Reads Licensing_InvalidActivationCode, distinct from
        /// Licensing_ActivationCodeDoesNotMatch above.
        /// </summary>
        public static string GetString_Licensing_InvalidActivationCode(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_InvalidActivationCode") as string;
        }

        /// <summary>
        /// Starts the InvalidityReason group; this key spells BlackListed with a capital L.
        /// </summary>
        public static string GetString_Licensing_InvalidityReasonBlackListed(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_InvalidityReasonBlackListed") as string;
        }

        /// <summary>
        /// InvalidityReason counterpart by name of Licensing_CantBeUsedAsReserved.
        /// </summary>
        public static string GetString_Licensing_InvalidityReasonCantBeUsedAsReserved(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_InvalidityReasonCantBeUsedAsReserved") as string;
        }

        /// <summary>
        /// InvalidityReason counterpart by name of Licensing_CantRegConflictsWithCommercial.
        /// </summary>
        public static string GetString_Licensing_InvalidityReasonConflictsWithCommercial(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_InvalidityReasonConflictsWithCommercial") as string;
        }

        /// <summary>
        /// Reads Licensing_InvalidityReasonCorrupted; no CantReg key shares its ending.
        /// </summary>
        public static string GetString_Licensing_InvalidityReasonCorrupted(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_InvalidityReasonCorrupted") as string;
        }

        /// <summary>
        /// Reads Licensing_InvalidityReasonExpired, the shortest expiry key of the group.
        /// </summary>
        public static string GetString_Licensing_InvalidityReasonExpired(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_InvalidityReasonExpired") as string;
        }

        /// <summary>
        /// InvalidityReason counterpart by name of Licensing_ExpiredAsReserve.
        /// </summary>
        public static string GetString_Licensing_InvalidityReasonExpiredAsReserve(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_InvalidityReasonExpiredAsReserve") as string;
        }

        /// <summary>
        /// Reads Licensing_InvalidityReasonIllegalUpdate; it sits beside the InconsistentUpdate key
        /// below.
        /// </summary>
        public static string GetString_Licensing_InvalidityReasonIllegalUpdate(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_InvalidityReasonIllegalUpdate") as string;
        }

        /// <summary>
        /// InvalidityReason counterpart by name of Licensing_InconsistentUpdate.
        /// </summary>
        public static string GetString_Licensing_InvalidityReasonInconsistentUpdate(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_InvalidityReasonInconsistentUpdate") as string;
        }

        /// <summary>
        /// Reads Licensing_InvalidityReasonInvalidBlacklist, lowercase l here, unlike the
        /// BlackListed key above.
        /// </summary>
        public static string GetString_Licensing_InvalidityReasonInvalidBlacklist(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_InvalidityReasonInvalidBlacklist") as string;
        }

        /// <summary>
        /// InvalidityReason counterpart by name of Licensing_CantRegKeyCreationDateInvalid.
        /// </summary>
        public static string GetString_Licensing_InvalidityReasonKeyCreationDateInvalid(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_InvalidityReasonKeyCreationDateInvalid") as string;
        }

        /// <summary>
        /// InvalidityReason counterpart by name of Licensing_CantRegKeyInstallDateInvalid.
        /// </summary>
        public static string GetString_Licensing_InvalidityReasonKeyInstallDateInvalid(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_InvalidityReasonKeyInstallDateInvalid") as string;
        }

        /// <summary>
        /// Reads Licensing_InvalidityReasonNoLicenseKey, a separate resource from
        /// Licensing_NoActiveKey.
        /// </summary>
        public static string GetString_Licensing_InvalidityReasonNoLicenseKey(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_InvalidityReasonNoLicenseKey") as string;
        }

        /// <summary>
        /// Reads Licensing_InvalidityReasonNotSigned without formatting.
        /// </summary>
        public static string GetString_Licensing_InvalidityReasonNotSigned(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_InvalidityReasonNotSigned") as string;
        }

        /// <summary>
        /// InvalidityReason counterpart by name of Licensing_CantRegSubscriptionKeyAsReserved.
        /// </summary>
        public static string GetString_Licensing_InvalidityReasonSubscriptionAsReserved(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_InvalidityReasonSubscriptionAsReserved") as string;
        }

        /// <summary>
        /// Shares its ending with Licensing_TrialAlreadyInUse below; each key has its own text.
        /// </summary>
        public static string GetString_Licensing_InvalidityReasonTrialAlreadyInUse(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_InvalidityReasonTrialAlreadyInUse") as string;
        }

        /// <summary>
        /// InvalidityReason counterpart by name of Licensing_CantRegTrialPeriodIsOver.
        /// </summary>
        public static string GetString_Licensing_InvalidityReasonTrialPeriodIsOver(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_InvalidityReasonTrialPeriodIsOver") as string;
        }

        /// <summary>
        /// Reads Licensing_InvalidityReasonValid; like every InvalidityReason accessor it takes no
        /// argument.
        /// </summary>
        public static string GetString_Licensing_InvalidityReasonValid(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_InvalidityReasonValid") as string;
        }

        /// <summary>
        /// Reads Licensing_InvalidityReasonWrongProduct, a separate key from
        /// Licensing_KeyIsWrongForProduct.
        /// </summary>
        public static string GetString_Licensing_InvalidityReasonWrongProduct(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_InvalidityReasonWrongProduct") as string;
        }

        /// <summary>
        /// Reads Licensing_KeyExpiredBeforeUpdateDate, returned unformatted.
        /// </summary>
        public static string GetString_Licensing_KeyExpiredBeforeUpdateDate(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_KeyExpiredBeforeUpdateDate") as string;
        }

        /// <summary>
        /// Reads Licensing_KeyIsInvalid with no argument.
        /// </summary>
        public static string GetString_Licensing_KeyIsInvalid(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_KeyIsInvalid") as string;
        }

        /// <summary>
        /// Reads Licensing_KeyIsWrongForProduct; compare the WrongProduct invalidity reason above.
        /// </summary>
        public static string GetString_Licensing_KeyIsWrongForProduct(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_KeyIsWrongForProduct") as string;
        }

        /// <summary>
        /// The KeyType texts are named like the LicenseKeyType members, KT_ABSENT here, but nothing
        /// in this class maps one to the other.
        /// </summary>
        public static string GetString_Licensing_KeyTypeAbsent(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_KeyTypeAbsent") as string;
        }

        /// <summary>
        /// Named like LicenseKeyType.KT_BETA.
        /// </summary>
        public static string GetString_Licensing_KeyTypeBeta(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_KeyTypeBeta") as string;
        }

        /// <summary>
        /// Named like LicenseKeyType.KT_COMMERCIAL.
        /// </summary>
        public static string GetString_Licensing_KeyTypeCommercial(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_KeyTypeCommercial") as string;
        }

        /// <summary>
        /// Named like LicenseKeyType.KT_OEM; the key keeps OEM in capitals.
        /// </summary>
        public static string GetString_Licensing_KeyTypeOEM(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_KeyTypeOEM") as string;
        }

        /// <summary>
        /// Named like LicenseKeyType.KT_SUBSCRIPTION.
        /// </summary>
        public static string GetString_Licensing_KeyTypeSubscription(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_KeyTypeSubscription") as string;
        }

        /// <summary>
        /// Named like LicenseKeyType.KT_SUBSCRIPTIONPROTECTION.
        /// </summary>
        public static string GetString_Licensing_KeyTypeSubscriptionProtection(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_KeyTypeSubscriptionProtection") as string;
        }

        /// <summary>
        /// Named like LicenseKeyType.KT_TEST.
        /// </summary>
        public static string GetString_Licensing_KeyTypeTest(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_KeyTypeTest") as string;
        }

        /// <summary>
        /// Named like LicenseKeyType.KT_TRIAL.
        /// </summary>
        public static string GetString_Licensing_KeyTypeTrial(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_KeyTypeTrial") as string;
        }

        /// <summary>
        /// Second formatting accessor: ticketRefreshResult fills {0}; a string argument is inserted
        /// as it is, whatever CultureInfo.CurrentCulture is.
        /// </summary>
        public static string GetString_Licensing_LastTicketRefreshResult(this IResourceProvider resourceProvider, string ticketRefreshResult)
        {
            return string.Format(CultureInfo.CurrentCulture, resourceProvider.GetResource("Licensing_LastTicketRefreshResult") as string, ticketRefreshResult);
        }

        /// <summary>
        /// Reads Licensing_LicenseIsExpired, distinct from Licensing_SubscriptionExpired below.
        /// </summary>
        public static string GetString_Licensing_LicenseIsExpired(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_LicenseIsExpired") as string;
        }

        /// <summary>
        /// Reads Licensing_LicenseNotFoundOnServer, returned as stored.
        /// </summary>
        public static string GetString_Licensing_LicenseNotFoundOnServer(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_LicenseNotFoundOnServer") as string;
        }

        /// <summary>
        /// Reads Licensing_MachineTimeIsNotSynchronized without formatting.
        /// </summary>
        public static string GetString_Licensing_MachineTimeIsNotSynchronized(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_MachineTimeIsNotSynchronized") as string;
        }

        /// <summary>
        /// Reads Licensing_NoActiveKey; its reserve-key sibling follows.
        /// </summary>
        public static string GetString_Licensing_NoActiveKey(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_NoActiveKey") as string;
        }

        /// <summary>
        /// Reserve-key sibling by name of Licensing_NoActiveKey.
        /// </summary>
        public static string GetString_Licensing_NoReserveKey(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_NoReserveKey") as string;
        }

        /// <summary>
        /// Reads Licensing_OperationSuccess; no value is inserted.
        /// </summary>
        public static string GetString_Licensing_OperationSuccess(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_OperationSuccess") as string;
        }

        /// <summary>
        /// Reads Licensing_OperationTimedOut, next to OperationSuccess by key.
        /// </summary>
        public static string GetString_Licensing_OperationTimedOut(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_OperationTimedOut") as string;
        }

        /// <summary>
        /// Read-side secure data text; the Write and Corrupt variants have their own keys.
        /// </summary>
        public static string GetString_Licensing_ReadSecureDataError(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_ReadSecureDataError") as string;
        }

        /// <summary>
        /// Reads Licensing_RenewalKeyUnavailable as stored.
        /// </summary>
        public static string GetString_Licensing_RenewalKeyUnavailable(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_RenewalKeyUnavailable") as string;
        }

        /// <summary>
        /// Reads Licensing_ReservedCodeActivationInProgress; spelled Reserved, not Reserve.
        /// </summary>
        public static string GetString_Licensing_ReservedCodeActivationInProgress(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_ReservedCodeActivationInProgress") as string;
        }

        /// <summary>
        /// Reads Licensing_SecureDataCorrupt, distinct from Licensing_BlackListCorrupted.
        /// </summary>
        public static string GetString_Licensing_SecureDataCorrupt(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_SecureDataCorrupt") as string;
        }

        /// <summary>
        /// Reads Licensing_ServerV1Required; the key keeps V1 as written.
        /// </summary>
        public static string GetString_Licensing_ServerV1Required(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_ServerV1Required") as string;
        }

        /// <summary>
        /// Reads Licensing_ServiceIsUnderMaintenance without formatting.
        /// </summary>
        public static string GetString_Licensing_ServiceIsUnderMaintenance(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_ServiceIsUnderMaintenance") as string;
        }

        /// <summary>
        /// Reads Licensing_SubscriptionExpired; its neighbour has the key SubscriptionIsNotActive.
        /// </summary>
        public static string GetString_Licensing_SubscriptionExpired(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_SubscriptionExpired") as string;
        }

        /// <summary>
        /// Reads Licensing_SubscriptionIsNotActive as stored.
        /// </summary>
        public static string GetString_Licensing_SubscriptionIsNotActive(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_SubscriptionIsNotActive") as string;
        }

        /// <summary>
        /// Shorter sibling of Licensing_InvalidityReasonTrialAlreadyInUse; each key has its own
        /// text.
        /// </summary>
        public static string GetString_Licensing_TrialAlreadyInUse(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_TrialAlreadyInUse") as string;
        }

        /// <summary>
        /// Reads Licensing_TrialLicenseAlreadyActivated, separate from Licensing_TrialAlreadyInUse.
        /// </summary>
        public static string GetString_Licensing_TrialLicenseAlreadyActivated(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_TrialLicenseAlreadyActivated") as string;
        }

        /// <summary>
        /// Reads Licensing_TrialPeriodIsOverDueToCommercialInstalled, a longer cousin of the
        /// TrialPeriodIsOver keys.
        /// </summary>
        public static string GetString_Licensing_TrialPeriodIsOverDueToCommercialInstalled(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_TrialPeriodIsOverDueToCommercialInstalled") as string;
        }

        /// <summary>
        /// Reads Licensing_UnknownError; nothing here falls back to it when another lookup yields
        /// null.
        /// </summary>
        public static string GetString_Licensing_UnknownError(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_UnknownError") as string;
        }

        /// <summary>
        /// Reads Licensing_UnlimitedExpirationDate, a sibling by name of
        /// Licensing_EmptyExpirationDate.
        /// </summary>
        public static string GetString_Licensing_UnlimitedExpirationDate(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_UnlimitedExpirationDate") as string;
        }

        /// <summary>
        /// Write-side counterpart by name of Licensing_ReadSecureDataError.
        /// </summary>
        public static string GetString_Licensing_WriteSecureDataError(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("Licensing_WriteSecureDataError") as string;
        }

        /// <summary>
        /// Third formatting accessor: productVersion fills {0}; literal braces in the stored text
        /// must be doubled or string.Format throws FormatException.
        /// </summary>
        public static string GetString_Logging_ProductLogHeaderFirstLine(this IResourceProvider resourceProvider, string productVersion)
        {
            return string.Format(CultureInfo.CurrentCulture, resourceProvider.GetResource("Logging_ProductLogHeaderFirstLine") as string, productVersion);
        }

        /// <summary>
        /// Last formatting accessor: machineName fills {0}; a null machineName is inserted as an
        /// empty string, while a null format throws.
        /// </summary>
        public static string GetString_Logging_ProductLogHeaderSecondLine(this IResourceProvider resourceProvider, string machineName)
        {
            return string.Format(CultureInfo.CurrentCulture, resourceProvider.GetResource("Logging_ProductLogHeaderSecondLine") as string, machineName);
        }
    }
}
