using System;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.IO;
using Enterprise.Common.Utilities;
using Xunit;

namespace Enterprise.Common.Tests.Core
{
    public class TextTests
    {
        [Fact]
        public void UrlExtractor_FindsHtmlAttributeAndPlainTextUrls()
        {
            const string text = "<p>Go <a href='http://a.example/x?y=1&amp;z=2'>here</a>, <img src=\"http://b.example/i.png\" alt=pic>"
                + " or visit www.c.example/page. Also https://d.example/path), ftp://e.example/f;</p>";

            var urls = UrlExtractor.ExtractPotentiallyPhishingUrlsFromText(text).ToArray();

            Assert.Equal(new[] { "http://a.example/x?y=1&z=2", "http://b.example/i.png", "pic", "www.c.example/page", "https://d.example/path", "ftp://e.example/f" }, urls);
        }

        [Fact]
        public void StringExtensions_Work()
        {
            Assert.True(" \t".IsNullOrWhiteSpace());
            Assert.True("a".IsNotBlank());
            Assert.Equal("d", " ".GetDefaultIfNullOrWhiteSpace("d"));
            Assert.Equal("", ((string)null).GetEmptyIfNull());
            Assert.Equal("a b c", " a\t\nb   c ".NormalizeWhiteSpaces());
            Assert.Equal("&lt;b&gt;", "<b>".HtmlEncode());
            Assert.Equal("aXYd", "abcd".Replace(1, 2, "XY"));
            Assert.Equal(new[] { 0, 2, 4 }, "ababa".IndexesOf("A", StringComparison.OrdinalIgnoreCase).ToArray());
            Assert.True("Hello".Contains("ELL", StringComparison.OrdinalIgnoreCase));
            Assert.True(new[] { "One", "Two" }.Contains("two", StringComparison.OrdinalIgnoreCase));
            Assert.Equal("ab", "abc".Take(2));
            Assert.Equal("ab", "ab".Take(5));
            Assert.True("Prefix-x".StartsWithOneOfPrefixes(new[] { "no", "prefix" }));
            Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF, (byte)'a' }, "a".ToUtf8Content());
            Assert.Equal(96354, "abc".GenerateHashCode());
            Assert.Equal("3105@example.com", "ab@example.com".AnonymizeEmail());
            Assert.Equal("not-an-email", "not-an-email".AnonymizeEmail());
            Assert.Equal("", ((string)null).AnonymizeEmail());
        }

        [Fact]
        public void UrlExtensions_AddClearAndCheckSchemas()
        {
            Assert.Equal("http://host/a", "host/a".AddHttpSchemaToSupportHttpsConnections());
            Assert.Equal("HTTP://host", "HTTP://host".AddHttpSchemaToSupportHttpsConnections());
            Assert.Equal("", " ".AddHttpSchemaToSupportHttpsConnections());
            Assert.Equal("host/a", "http://host/a".ClearSchemaIfRequired());
            Assert.Equal("http://host/a%5B1%5D?q=%5Bx%5D", UrlExtensions.EscapeUriString("http://host/a[1]?q=[x]"));
            Assert.Equal("a%20b%5B1%5D", UrlExtensions.EscapeUriString("a b[1]"));
            Assert.True("http://host/a[1]".IsWellFormedUri(UriKind.Absolute));
            Assert.False("not a uri".IsWellFormedUri(UriKind.Absolute));
            Assert.False(((string)null).IsWellFormedUri(UriKind.RelativeOrAbsolute));
        }

        [Fact]
        public void TimeSpanExtensions_FormatOffsetsAndCheckDelays()
        {
            Assert.Equal("UTC", TimeSpan.Zero.ToFormattedUtcOffset(CultureInfo.InvariantCulture));
            Assert.Equal("UTC+05:30", new TimeSpan(5, 30, 0).ToFormattedUtcOffset(CultureInfo.InvariantCulture));
            Assert.Equal("UTC-03:00", TimeSpan.FromHours(-3).ToFormattedUtcOffset(CultureInfo.InvariantCulture));
            Assert.True(TimeSpanExtensions.InfinityDelay.IsValidDelay());
            Assert.False(TimeSpan.FromMilliseconds(-2).IsValidDelay());
            Assert.Equal(TimeSpan.FromSeconds(1), TimeSpanExtensions.Min(TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(1)));
        }

        [Fact]
        public void SqlErrorDescription_SerializesAndPrints()
        {
            var description = new SqlErrorDescription("timeout", "sql1", "db", "sql2");
            var serializer = new DataContractSerializer(typeof(SqlErrorDescription));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, description);
            stream.Position = 0;
            var copy = (SqlErrorDescription)serializer.ReadObject(stream);

            Assert.Equal("SqlServerName: sql1, DatabaseName: db, MirrorSqlServerName: sql2, Message: timeout", copy.ToString());
        }
    }
}
