using System;
using System.Collections.Concurrent;

namespace Enterprise.Common.Collections
{
	/// <summary>
	/// Remembers the value calculated for each key; safe for concurrent use.
	/// </summary>
	public sealed class ConcurrentMemoizer<TKey, TValue>
	{
		private readonly ConcurrentDictionary<TKey, TValue> _values = new ConcurrentDictionary<TKey, TValue>();

		public TValue GetValue(TKey key, Func<TKey, TValue> calculateValue)
		{
			return _values.GetOrAdd(key, calculateValue);
		}
	}
}
