using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;

namespace Enterprise.Common.Utilities
{
    /// <summary>
    /// A class that helps to extract all <c>Url</c>s from a string.
    /// </summary>
    public static class UrlExtractor
    {
        private const string SimpleTagPattern = "</?[a-zA-Z_:][a-zA-Z0-9_:.-]*>";
        private const string HtmlSymbolPattern = "&((#[xX]?[0-9a-fA-F]+)|[a-zA-Z]+);";

        /// <summary>
        /// The URL runs to the next whitespace, so trailing punctuation is captured too and trimmed
        /// later.
        /// </summary>
        private const string UrlInPlainTextPattern = "(?<urlInPlainText>(([hH][tT][tT][pP][sS]?://)|([fF][tT][pP]://)|([wW][wW][wW]\\.))[^\\s]+))";
        private const string UrlInHtmlPattern =
            "(([hH][rR][eE][fF]|[sS][rR][cC]|[aA][lL][tT])\\s*=\\s*(\\'(?<urlInHtml>[^\\']*)\\'|\\\"(?<urlInHtml>[^\\\"]*)\\\"|(?<urlInHtml>[^\\s>]*))";

        /// <summary>
        /// Each match fills only one of the two named groups, and the attribute form is tried first
        /// at each position.
        /// </summary>
        private const string UrlPattern = UrlInHtmlPattern + "|" + UrlInPlainTextPattern;

        /// <summary>
        /// Finds all potentially phishing Urls in plain text using very rough techniques. Please use it with care.
        /// The returned list of Urls will be not only those characteristic for phishing but all that have "http", "https", "ftp" protocols
        /// or are put in attributes characteristic for Urls like href="..." or src="...".
        /// </summary>
        /// <param name="text">The text where Urls are to be sought within.</param>
        /// <returns>Returns all phishing-like Urls found.</returns>
        public static IEnumerable<String> ExtractPotentiallyPhishingUrlsFromText(String text)
        {
            // Only named groups are captured (ExplicitCapture), so the groups read below are the
            // only ones in a match.
            var foundUrls = UrlRegex.Matches(PreprocessText(text)).Cast<Match>().ToArray();

            // Attribute values are returned as captured, while plain-text URLs are trimmed;
            // Distinct removes duplicates across both sets.
            return GetUrlsInHref(foundUrls).Concat(PostProcessUrlsInPlainText(GetUrlsInPlainText(foundUrls))).Distinct();
        }

        private static IEnumerable<String> GetUrlsInPlainText(Match[] foundUrls)
        {
            return GetUrlsByGroupName(foundUrls, "urlInPlainText");
        }

        private static IEnumerable<String> GetUrlsInHref(Match[] foundUrls)
        {
            return GetUrlsByGroupName(foundUrls, "urlInHtml");
        }

        private static IEnumerable<String> GetUrlsByGroupName(Match[] foundUrls, String groupName)
        {
            return foundUrls.Select(match => match.Groups[groupName].Value).Where(url => !url.IsNullOrWhiteSpace());
        }

        private static String PreprocessText(String text)
        {
            // Only tags without attributes match, e.g. "<br>" or "</b>", so href/src attributes
            // survive for the URL pattern; removing them can join a URL to the following text.
            var result = SimpleTagRegex.Replace(text, String.Empty);

            // Entities are decoded one by one, so "&amp;" inside a URL becomes "&" before
            // matching.
            return HtmlSymbolRegex.Replace(result, match => HttpUtility.HtmlDecode(match.Value));
        }

        private static IEnumerable<String> PostProcessUrlsInPlainText(IEnumerable<String> urls)
        {
            return urls.Select(url => url.Trim().TrimEnd(IncorrectFinalUrlCharacters).Replace("\n", String.Empty).Replace("\r", String.Empty));
        }

        private static readonly Regex UrlRegex = new Regex(UrlPattern, RegexOptions.ExplicitCapture | RegexOptions.Compiled);
        private static readonly Regex SimpleTagRegex = new Regex(SimpleTagPattern, RegexOptions.Compiled);
        private static readonly Regex HtmlSymbolRegex = new Regex(HtmlSymbolPattern, RegexOptions.Compiled);
        private static readonly Char[] IncorrectFinalUrlCharacters = { '.', ',', '\'', ';', ':', '=', '(', ')', '+', '>', '<' };
    }
}
