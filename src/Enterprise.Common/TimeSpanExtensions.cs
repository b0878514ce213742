/*
 * TimeSpan helpers for UTC offset labels, delay validation that treats -1 ms as infinite, and
 * picking the smaller span.
 */
using System;

namespace Enterprise.Common
{
	public static class TimeSpanExtensions
	{
		public static readonly TimeSpan InfinityDelay = TimeSpan.FromMilliseconds(-1);
		private const string UtcOffsetPrefix = "UTC";

		public static string ToFormattedUtcOffset(this TimeSpan utcOffset, IFormatProvider formatProvider)
		{
			if (utcOffset == TimeSpan.Zero)
			{
				return UtcOffsetPrefix;
			}
			string sign = utcOffset > TimeSpan.Zero ? "+" : "-";
			// The sign comes from the comparison, while the 00;00 format's negative section prints
			// no minus, so -5:30 gives UTC-05:30. Days are ignored.
			return UtcOffsetPrefix + sign + string.Format(formatProvider, "{0:00;00}:{1:00;00;00}", utcOffset.Hours, utcOffset.Minutes);
		}

		public static bool IsValidDelay(this TimeSpan timeSpan)
		{
			return timeSpan == InfinityDelay || timeSpan >= TimeSpan.Zero;
		}

		public static TimeSpan Min(TimeSpan timeSpan1, TimeSpan timeSpan2)
		{
			return timeSpan1 < timeSpan2 ? timeSpan1 : timeSpan2;
		}
	}
}
