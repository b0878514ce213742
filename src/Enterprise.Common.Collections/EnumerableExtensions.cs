/*
 * Sequence helpers for joining into strings, iterating, wrapping one item and collecting
 * disposables; the length-capped JoinToString stops reading items once the text passes the cap.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Enterprise.Common.Collections
{
	public static class EnumerableExtensions
	{
		public static string JoinToString<T>(this IEnumerable<T> items, string separator)
		{
			return string.Join(separator, items);
		}

		/// <summary>
		/// Joins the items; a result longer than <paramref name="maxLength"/> is cut there and ends with "...".
		/// </summary>
		public static string JoinToString<T>(this IEnumerable<T> items, string separator, int maxLength)
		{
			var builder = new StringBuilder();
			foreach (var item in items)
			{
				if (builder.Length > 0)
				{
					builder.Append(separator);
				}

				builder.Append(item);
				// The cap counts separators, and the "..." goes beyond it: items "ab" and "cd"
				// with ", " and maxLength 5 build "ab, cd" (6 characters), so the result is "ab,
				// c...".
				if (builder.Length > maxLength)
				{
					return builder.ToString(0, maxLength) + "...";
				}
			}

			return builder.ToString();
		}

		public static string JoinToString<T>(this IEnumerable<T> items, char separator)
		{
			return string.Join(separator.ToString(), items);
		}

		public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
		{
			foreach (var item in items)
			{
				action(item);
			}
		}

		/// <summary>
		/// Lazy iterator: the item is produced only when the sequence is enumerated, once per
		/// enumeration.
		/// </summary>
		public static IEnumerable<T> Yield<T>(this T item)
		{
			yield return item;
		}

		public static DisposableCollection<T> ToDisposableCollection<T>(this IEnumerable<T> items)
			where T : IDisposable
		{
			return new DisposableCollection<T>(items);
		}
	}
}
