/*
 * String helpers for blank checks, whitespace normalization, substring search and replacement,
 * truncation, UTF-8 encoding, a 32-bit hash and email anonymization. AnonymizeEmail uses
 * GenerateHashCode to replace the local part of an address.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Web;
using Enterprise.Common.Collections;

namespace Enterprise.Common
{
	[NullIsOkForMembers]
	public static class StringExtensions
	{
		public static bool IsNotBlank(this string value)
		{
			return !value.IsNullOrWhiteSpace();
		}

		public static bool IsNullOrWhiteSpace(this string value)
		{
			return string.IsNullOrEmpty(value) || !value.Trim().Any();
		}

		public static string GetDefaultIfNullOrWhiteSpace(this string value, string defaultValue)
		{
			return value.IsNullOrWhiteSpace() ? defaultValue : value;
		}

		public static bool Contains(this IEnumerable<string> @this, string value, StringComparison comparisonType)
		{
			return @this.Any(item => item.Equals(value, comparisonType));
		}

		public static string GetEmptyIfNull(this string value)
		{
			return value ?? string.Empty;
		}

		public static string NormalizeWhiteSpaces(this string value)
		{
			// Each whitespace character becomes a space. Splitting with empty entries removed then
			// collapses runs and drops leading and trailing spaces, so spaces, a tab and a newline
			// between a and b become "a b".
			var normalizedWithWhiteSpaces = new string(value.Select(ch => char.IsWhiteSpace(ch) ? ' ' : ch).ToArray());
			return normalizedWithWhiteSpaces
				.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
				.JoinToString(' ');
		}

		public static string HtmlEncode(this string value)
		{
			return HttpUtility.HtmlEncode(value);
		}

		public static string Replace(this string originalString, int index, int length, string replaceValue)
		{
			// Substring throws ArgumentOutOfRangeException when index plus length passes the end.
			// For example, "abcdef" with index 1, length 2 and "X" gives "aXdef".
			return originalString.Substring(0, index) + replaceValue + originalString.Substring(index + length);
		}

		public static IEnumerable<int> IndexesOf(this string originalString, string value, StringComparison stringComparison)
		{
			var index = 0;
			while (index < originalString.Length)
			{
				index = originalString.IndexOf(value, index, stringComparison);
				if (index < 0) yield break;
				yield return index;
				// Advancing by one rather than by the value's length reports overlapping matches:
				// "aa" in "aaa" yields 0 and 1. An empty value yields every position.
				index++;
			}
		}

		/// <summary>
		/// Определяет, содержит ли заданный экземпляр System.String указанную подстроку, с заданными параметрами сравнения.
		/// </summary>
		public static bool Contains(this String source, String substring, StringComparison stringComparison)
		{
			return source.IndexOf(substring, stringComparison) >= 0;
		}

		public static string Take(this string value, int charsCountToTake)
		{
			// Strings no longer than the count are returned unchanged.
			return value.Length > charsCountToTake ? value.Substring(0, charsCountToTake) : value;
		}

		public static bool StartsWithOneOfPrefixes(this string value, IEnumerable<string> prefixes, StringComparison comparisonType = StringComparison.OrdinalIgnoreCase)
		{
			return prefixes.Any(prefix => value.StartsWith(prefix, comparisonType));
		}

		public static byte[] ToUtf8Content(this string value)
		{
			var valueBytes = Encoding.UTF8.GetBytes(value);
			// Prepends the three-byte UTF-8 byte order mark to the encoded text.
			return Encoding.UTF8.GetPreamble().Concat(valueBytes).ToArray();
		}

		/// <remarks>
		/// This exact implementation of hash code generation algorithm was taken from
		/// http://www.codeproject.com/Articles/34309/Way-of-generating-a-hash-code-for-a-string
		/// </remarks>
		public static int GenerateHashCode(this string value)
		{
			// Computes h = h * 31 + c over the characters, masked to 32 bits inside a long. The
			// int cast keeps the low 32 bits, so large values turn negative. For "ab": 97, then 97
			// * 31 + 98 = 3105. An empty string gives 0.
			var resultHashValue = value.Aggregate(0L, (currentHashValue, currentChar) => (((currentHashValue << 5) - currentHashValue) + currentChar) & 0xFFFFFFFF);

			return (int)resultHashValue;
		}

		public static string AnonymizeEmail(this string value)
		{
			const string separator = "@";

			if (value == null)
			{
				return string.Empty;
			}

			var emailParts = value.Split(separator.ToArray(), StringSplitOptions.RemoveEmptyEntries);
			// Empty entries are dropped, so "a@@b" splits into two parts and gives "97@b".
			// "@x.org" splits into one part and is returned unchanged.
			if (emailParts.Length != 2)
			{
				return value;
			}
			return string.Format("{0}{1}{2}", emailParts[0].GenerateHashCode(), separator, emailParts[1]);
		}
	}
}
