/*
 * Feeds fixed inputs to the library's URL extraction, string and time-span extensions, bases-age
 * calculator and cached value provider, and writes each result to the console.
 */
using System;
using Enterprise.Common;
using Enterprise.Common.Updater;
using Enterprise.Common.Utilities;

namespace Enterprise.Common.Example
{
    /// <summary>
    /// Calls a few of the library's calls on input of its own and prints what they return.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            // The text holds an HTML anchor whose query has an entity-encoded ampersand, and a web
            // address with no scheme.
            const string text = "See <a href=\"http://example.com/a?b=1&amp;c=2\">docs</a> or www.example.org/help.";
            Console.WriteLine("URLs in text: " + string.Join(", ", UrlExtractor.ExtractPotentiallyPhishingUrlsFromText(text)));

            Console.WriteLine("Whitespace normalized: '" + " a \t b\n c ".NormalizeWhiteSpaces() + "'");
            Console.WriteLine("Anonymized e-mail: " + "john.doe@example.com".AnonymizeEmail());
            Console.WriteLine("UTC offset: " + TimeSpan.FromHours(-3.5).ToFormattedUtcOffset(null));

            var clock = new ManualDrivenCurrentTimeProvider(isTimeFrozen: true);
            var calculator = BasesAgeStatusCalculator.CreateAntivirusBasesAgeCalculator(clock);
            // The issue date is read once from the frozen clock, so both status calls below
            // measure this same date against the clock.
            var issueDate = clock.GetCurrentUtcTime().AddDays(-3);
            Console.WriteLine("Anti-virus bases issued 3 days ago: " + calculator.GetBasesAgeStatus(issueDate));
            clock.ShiftTime(TimeSpan.FromDays(5));
            Console.WriteLine("... and 5 days later: " + calculator.GetBasesAgeStatus(issueDate));

            // The factory delegate reads the same manual clock, so the cached text shows the
            // clock's time when the delegate runs.
            var cache = CachedValueProviderFactory.CreateItemProvider(() => "created at " + clock.GetCurrentUtcTime().ToString("o"));
            Console.WriteLine("Cached value: " + cache.GetValue());
        }
    }
}
