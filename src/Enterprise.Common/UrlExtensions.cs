using System;
using System.Diagnostics.CodeAnalysis;

namespace Enterprise.Common
{
	public static class UrlExtensions
	{
		private const string HttpSchema = "http://";

		public static string AddHttpSchemaToSupportHttpsConnections(this string url)
		{
			if (url.IsNullOrWhiteSpace())
			{
				return string.Empty;
			}
			return url.StartsWith(HttpSchema, StringComparison.OrdinalIgnoreCase) ? url : HttpSchema + url;
		}

		public static string ClearSchemaIfRequired(this string url)
		{
			if (url.IsNullOrWhiteSpace())
			{
				return string.Empty;
			}
			return url.StartsWith(HttpSchema, StringComparison.OrdinalIgnoreCase) ? url.Substring(HttpSchema.Length) : url;
		}

		public static bool IsWellFormedUri([NullIsOk] this string url, UriKind kind)
		{
			// Already percent-encoded input such as %20 is decoded first and then re-encoded,
			// instead of becoming %2520.
			return !string.IsNullOrEmpty(url) && Uri.IsWellFormedUriString(EscapeUriString(Uri.UnescapeDataString(url)), kind);
		}

		public static string EscapeUriString(string stringToEscape)
		{
			if (!Uri.TryCreate(stringToEscape, UriKind.Absolute, out var uri))
			{
				return EscapeRelativeUriString(stringToEscape);
			}
			return EscapeAbsoluteUri(uri);
		}

		private static string EscapeAbsoluteUri(Uri absoluteUri)
		{
			if (!absoluteUri.PathAndQuery.IsNullOrWhiteSpace())
			{
				// Only the path and query get their square brackets escaped, as %5B and %5D; the
				// scheme and host stay as AbsoluteUri formats them.
				return absoluteUri.AbsoluteUri.Replace(absoluteUri.PathAndQuery, EscapeSquareBrackets(absoluteUri.PathAndQuery));
			}
			return absoluteUri.AbsoluteUri;
		}

		private static string EscapeRelativeUriString(string uriString)
		{
			// Brackets get an explicit escape after Uri.EscapeUriString, so "a[1]" becomes
			// "a%5B1%5D".
			return EscapeSquareBrackets(Uri.EscapeUriString(uriString));
		}

		private static string EscapeSquareBrackets(string url)
		{
			return url.Replace("[", "%5B").Replace("]", "%5D");
		}
	}
}
