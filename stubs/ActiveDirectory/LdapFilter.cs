// Stand-in for the search filter evaluation of an Active Directory server, for the LDAP filters (RFC 4515) that the
// library builds: equality items "(attribute=value)" and bare "attribute=value", and "(&…)" of them. Values come
// escaped as \XX; a byte value (objectGUID) matches its escaped bytes, an objectSid also its "S-1-…" string form.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Principal;
using System.Text;

namespace ActiveDirectoryStub
{
	internal static class LdapFilter
	{
		public static Func<InMemoryDirectoryEntry, bool> Parse(string filter)
		{
			var position = 0;
			var matches = filter.StartsWith("(") ? ParseFilter(filter, ref position) : ParseItem(filter, ref position, filter.Length);
			if (position != filter.Length)
			{
				throw InvalidFilter(filter);
			}

			return matches;
		}

		/// <summary>
		/// Only &amp; is read as an operator here: | and ! fail to parse, and a&gt;=b is read as
		/// equality on an attribute named "a&gt;", unlike an LDAP server.
		/// </summary>
		private static Func<InMemoryDirectoryEntry, bool> ParseFilter(string filter, ref int position)
		{
			Expect(filter, ref position, '(');
			Func<InMemoryDirectoryEntry, bool> matches;

			if (position < filter.Length && filter[position] == '&')
			{
				position++;
				var parts = new List<Func<InMemoryDirectoryEntry, bool>>();
				while (position < filter.Length && filter[position] == '(')
				{
					parts.Add(ParseFilter(filter, ref position));
				}

				matches = entry => parts.All(part => part(entry));
			}
			else
			{
				var end = filter.IndexOf(')', position);
				matches = ParseItem(filter, ref position, end < 0 ? filter.Length : end);
			}

			Expect(filter, ref position, ')');
			return matches;
		}

		private static Func<InMemoryDirectoryEntry, bool> ParseItem(string filter, ref int position, int end)
		{
			var item = filter.Substring(position, end - position);
			var separator = item.IndexOf('=');
			if (separator <= 0)
			{
				throw InvalidFilter(filter);
			}

			position = end;
			var attribute = item.Substring(0, separator);
			var valueBytes = Unescape(item.Substring(separator + 1));
			var valueString = Encoding.UTF8.GetString(valueBytes);

			// String values match only whole and case-insensitively here, so (cn=*) finds a
			// literal "*" rather than testing presence as a server does.
			return entry => entry.GetValues(attribute).Any(stored => Equal(attribute, stored, valueBytes, valueString));
		}

		private static bool Equal(string attribute, object stored, byte[] valueBytes, string valueString)
		{
			if (stored is byte[] bytes)
			{
				return bytes.SequenceEqual(valueBytes)
					|| attribute.Equals("objectSid", StringComparison.OrdinalIgnoreCase)
					&& new SecurityIdentifier(bytes, 0).Value.Equals(valueString, StringComparison.OrdinalIgnoreCase);
			}

			return string.Equals(Convert.ToString(stored, CultureInfo.InvariantCulture), valueString, StringComparison.OrdinalIgnoreCase);
		}

		private static byte[] Unescape(string value)
		{
			var bytes = new List<byte>();
			for (var index = 0; index < value.Length; index++)
			{
				if (value[index] == '\\')
				{
					bytes.Add(byte.Parse(value.Substring(index + 1, 2), NumberStyles.HexNumber));
					index += 2;
				}
				else
				{
					bytes.AddRange(Encoding.UTF8.GetBytes(value[index].ToString()));
				}
			}

			return bytes.ToArray();
		}

		private static void Expect(string filter, ref int position, char expected)
		{
			if (position >= filter.Length || filter[position] != expected)
			{
				throw InvalidFilter(filter);
			}

			position++;
		}

		private static ArgumentException InvalidFilter(string filter)
		{
			return new ArgumentException($"The ({filter}) search filter is invalid.");
		}
	}
}
