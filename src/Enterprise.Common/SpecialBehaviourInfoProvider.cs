/*
 * Exposes behaviour switches driven by marker files next to the binaries. When
 * reactive_tests.enabler exists at type initialization, every switch rechecks its file on each
 * read. Otherwise values are cached, either through CachedValueWrapper or as a bool read once.
 */
using System;

namespace Enterprise.Common
{
	public static class SpecialBehaviourInfoProvider
	{
		private const string NoKasUrlParserEnablerName = "no_kas_url_parser.enabler";
		/// <summary>
		/// This must stay declared above the GetEnablerValue fields. Static initializers run in
		/// text order, so a later position would leave it false while those fields are built, and
		/// they would always cache.
		/// </summary>
		private static readonly bool IsReactiveTestsEnabled = IsEnablerExist("reactive_tests.enabler");
		public static readonly Func<bool> IsKeywordTimeoutOverriden = GetEnablerValue(() => IsEnablerExist("keyword_timeout.enabler"));
		public static readonly Func<bool> IsKsnDiscoveryOff = GetEnablerValue(() => IsEnablerExist("ksn_discovery.disabler"));
		/// <summary>
		/// Reuses the keyword_timeout file: its text is the timeout, which is one second when the
		/// file is absent.
		/// </summary>
		public static readonly Func<TimeSpan> KeywordTimeout = GetEnablerValue(() => SpecialBehaviourFileExistsChecker.GetTimeSpanOrDefault("keyword_timeout.enabler", TimeSpan.FromSeconds(1)));
		private static readonly bool CachedIsKasUrlParserDisabled = IsEnablerExist(NoKasUrlParserEnablerName);
		public static readonly Func<bool> IsVerboseLoggingForTestsEnabled = GetEnablerValue(() => IsEnablerExist("verbose_logging_for_tests.enabler"));

		public static bool IsKasUrlParserDisabled
		{
			get
			{
				return IsEnablerExistOrCached(NoKasUrlParserEnablerName, CachedIsKasUrlParserDisabled);
			}
		}

		private static bool IsEnablerExistOrCached(string enabler, bool cachedValue)
		{
			return IsReactiveTestsEnabled ? IsEnablerExist(enabler) : cachedValue;
		}

		private static bool IsEnablerExist(string enabler)
		{
			return SpecialBehaviourFileExistsChecker.DoesFileExistInProductBinaryDirectory(enabler);
		}

		private static Func<TValue> GetEnablerValue<TValue>(Func<TValue> readEnablerValue)
		{
			if (IsReactiveTestsEnabled)
			{
				return readEnablerValue;
			}
			var wrapper = new CachedValueWrapper<TValue>(readEnablerValue);
			return () => wrapper.Value;
		}
	}
}
