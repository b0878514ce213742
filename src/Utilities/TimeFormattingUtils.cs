/*
 * Formats times and durations as strings: UTC incident times with the general "G" pattern in the
 * invariant culture, and report times with the short "g" pattern in a culture chosen by the
 * caller.
 */
using System;
using System.Globalization;

namespace Enterprise.Common.Utilities
{
    public static class TimeFormattingUtils
    {
        public const string TimeFormat = "G";

        public static string GetIncidentUtcTime(ICurrentTimeProvider currentTimeProvider)
        {
            return FormatUtcTime(currentTimeProvider.GetCurrentUtcTime());
        }

        public static string FormatUtcTime(DateTime utcTime)
        {
            return ToLongDateTime(utcTime, CultureInfo.InvariantCulture);
        }

        public static string ToLongDateTime(DateTime dateTime, IFormatProvider formatProvider)
        {
            return dateTime.ToString(TimeFormat, formatProvider);
        }

        public static String FormatScanDurationForCsvLog(TimeSpan scanDuration)
        {
          // The cast truncates toward zero, so 1.9999 seconds is 1999.9 ms and is written as 1999,
          // with no culture-specific separators.
          return ((long)scanDuration.TotalMilliseconds).ToString(CultureInfo.InvariantCulture);
        }

        public static string FormatReportCreationTime(DateTime time, IFormatProvider formatProvider)
        {
            return time.ToString("g", formatProvider);
        }
    }
}
