using System;
using System.Collections.Generic;

namespace Enterprise.Common.Collections
{
	public static class EnumerableExtensions
	{
		public static string JoinToString<T>(this IEnumerable<T> items, string separator)
		{
			return string.Join(separator, items);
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
