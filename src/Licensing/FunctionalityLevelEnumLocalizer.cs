/*
 * Builds the table that gives each of four FunctionalityLevel values its display text, read
 * through the resource provider handed to the call.
 */
using System.Collections.Generic;
using Enterprise.Common.Localizing;
using Enterprise.Eka.Interfaces.Licensing;

namespace Enterprise.Common.Licensing
{
	public sealed class FunctionalityLevelEnumLocalizer : EnumLocalizer<FunctionalityLevel>
	{
		public override IDictionary<FunctionalityLevel, string> GetLocalizedValuesDictionary(IResourceProvider resourceProvider)
		{
			// A new dictionary is built on every call, so the strings always come from the
			// provider the caller passes in and nothing is cached here.
			return new Dictionary<FunctionalityLevel, string>
			{
				{ FunctionalityLevel.Full, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_FunctionalityLevelFullFunctionality(resourceProvider) },
				{ FunctionalityLevel.WithoutUpdates, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_FunctionalityLevelFunctionWithoutUpdates(resourceProvider) },
				{ FunctionalityLevel.JustUpdates, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_FunctionalityLevelOnlyUpdates(resourceProvider) },
				{ FunctionalityLevel.None, EnterpriseResourcesStringsResourceProviderHelper.GetString_Licensing_FunctionalityLevelNoFeatures(resourceProvider) }
			};
		}
	}
}
