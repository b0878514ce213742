/*
 * Builds the table that turns each InvalidityReason value listed here into display text for
 * licensing messages, fetching every string from the resource provider given to the call. The
 * table is rebuilt on each call, so nothing is kept between calls or between providers.
 */
using System.Collections.Generic;
using Enterprise.Common.Localizing;
using Enterprise.Eka.Interfaces.Licensing;

namespace Enterprise.Common.Licensing
{
	public sealed class InvalidityReasonEnumLocalizer : EnumLocalizer<InvalidityReason>
	{
		/// <summary>
		/// Returns a new dictionary keyed by reason. A reason missing from this list gets no entry.
		/// The collection initializer would throw ArgumentException at run time if the same key
		/// were listed twice. Each pair makes its own resource helper call, so the provider is
		/// queried once per entry, including the repeated queries for the shared no-license-key
		/// text.
		/// </summary>
		public override IDictionary<InvalidityReason, string> GetLocalizedValuesDictionary(IResourceProvider resourceProvider)
		{
			// The mapping is not one to one. NoInfo, NoActiveKey, NonTransferableFromKit,
			// NotSignedBySelfSufficientKey, RenewalBeforeFirstActivation, both
			// OldKeyForSubscription reasons and ActivationTicketMissing all show the same
			// no-license-key text, so a caller cannot recover the reason from the string.
			// KeyIsInGracePeriodToActivate takes its text from an activation status resource
			// rather than an invalidity-reason one. A new InvalidityReason member has no text
			// until a line is added here.
			return new Dictionary<InvalidityReason, string>
			{
				{ InvalidityReason.NoIssues, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_InvalidityReasonValid(resourceProvider) },
				{ InvalidityReason.NoInfo, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_InvalidityReasonNoLicenseKey(resourceProvider) },
				{ InvalidityReason.Expired, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_InvalidityReasonExpired(resourceProvider) },
				{ InvalidityReason.Corrupted, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_InvalidityReasonCorrupted(resourceProvider) },
				{ InvalidityReason.NotSigned, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_InvalidityReasonNotSigned(resourceProvider) },
				{ InvalidityReason.WrongProduct, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_InvalidityReasonWrongProduct(resourceProvider) },
				{ InvalidityReason.BlackListed, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_InvalidityReasonBlackListed(resourceProvider) },
				{ InvalidityReason.IllegalUpdate, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_InvalidityReasonIllegalUpdate(resourceProvider) },
				{ InvalidityReason.InconsistentUpdate, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_InvalidityReasonInconsistentUpdate(resourceProvider) },
				{ InvalidityReason.KeyCreationDateInvalid, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_InvalidityReasonKeyCreationDateInvalid(resourceProvider) },
				{ InvalidityReason.TrialAlreadyInUse, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_InvalidityReasonTrialAlreadyInUse(resourceProvider) },
				{ InvalidityReason.InvalidBlacklist, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_InvalidityReasonInvalidBlacklist(resourceProvider) },
				{ InvalidityReason.KeyCantBeUsedAsReserved, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_InvalidityReasonCantBeUsedAsReserved(resourceProvider) },
				{ InvalidityReason.KeyInstallDateInvalid, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_InvalidityReasonKeyInstallDateInvalid(resourceProvider) },
				{ InvalidityReason.TrialExpired, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_InvalidityReasonTrialPeriodIsOver(resourceProvider) },
				{ InvalidityReason.ConflictsWithActiveCommercial, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_InvalidityReasonConflictsWithCommercial(resourceProvider) },
				{ InvalidityReason.ReserveExpired, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_InvalidityReasonExpiredAsReserve(resourceProvider) },
				{ InvalidityReason.KeyWithSubscriptionIsReserved, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_InvalidityReasonSubscriptionAsReserved(resourceProvider) },
				{ InvalidityReason.KeyIsInGracePeriodToActivate, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_ActivationKeyGracePeriodStatus(resourceProvider) },
				{ InvalidityReason.NoActiveKey, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_InvalidityReasonNoLicenseKey(resourceProvider) },
				{ InvalidityReason.NonTransferableFromKit, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_InvalidityReasonNoLicenseKey(resourceProvider) },
				{ InvalidityReason.NotSignedBySelfSufficientKey, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_InvalidityReasonNoLicenseKey(resourceProvider) },
				{ InvalidityReason.RenewalBeforeFirstActivation, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_InvalidityReasonNoLicenseKey(resourceProvider) },
				{ InvalidityReason.OldKeyForSubscriptionDidNotOverlapUpdateEndDate, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_InvalidityReasonNoLicenseKey(resourceProvider) },
				{ InvalidityReason.OldKeyForSubscriptionDidNotOverlapKeyStrictEndDate, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_InvalidityReasonNoLicenseKey(resourceProvider) },
				{ InvalidityReason.ActivationTicketMissing, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_InvalidityReasonNoLicenseKey(resourceProvider) },
			};
		}
	}
}
