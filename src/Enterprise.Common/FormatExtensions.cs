/*
 * String helpers. FormatInvariant gives the same text on every machine, so 1.5 prints as "1.5"
 * even where the current culture would print "1,5" as FormatWith does. EqualsIgnoreCase compares
 * ordinally, and two nulls count as equal.
 */
using System;
using System.Globalization;

namespace Enterprise.Common
{
	public static class FormatExtensions
	{
		public static string FormatInvariant(this string format, params object[] args)
		{
			return string.Format(CultureInfo.InvariantCulture, format, args);
		}

		public static string FormatWith(this string format, params object[] args)
		{
			return string.Format(CultureInfo.CurrentCulture, format, args);
		}

		public static bool EqualsIgnoreCase(this string value, string other)
		{
			return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
		}
	}
}
