/*
 * Licensing invalidity codes numbered by declaration order: NoIssues is 0 and each later member is
 * one more, so Expired is 2 and ActivationTicketMissing is 25.
 */
namespace Enterprise.Eka.Interfaces.Licensing
{
    /// <summary>
    /// Why a license key (or the licensing status) is not valid.
    /// </summary>
    public enum InvalidityReason
    {
        NoIssues = 0,
        NoInfo,
        Expired,
        Corrupted,
        NotSigned,
        WrongProduct,
        BlackListed,
        IllegalUpdate,
        InconsistentUpdate,
        KeyCreationDateInvalid,
        TrialAlreadyInUse,
        InvalidBlacklist,
        KeyCantBeUsedAsReserved,
        KeyInstallDateInvalid,
        TrialExpired,
        ConflictsWithActiveCommercial,
        ReserveExpired,
        KeyWithSubscriptionIsReserved,
        KeyIsInGracePeriodToActivate,
        NoActiveKey,
        NonTransferableFromKit,
        NotSignedBySelfSufficientKey,
        RenewalBeforeFirstActivation,
        OldKeyForSubscriptionDidNotOverlapUpdateEndDate,
        OldKeyForSubscriptionDidNotOverlapKeyStrictEndDate,
        /// <summary>
        /// Add new members after this one; inserting one earlier would shift the number of every
        /// member that follows.
        /// </summary>
        ActivationTicketMissing
    }
}
