using System;
using System.Collections.Generic;

namespace Enterprise.Common.Threading.SynchronizedCollections
{
	/// <summary>
	/// A dictionary whose operations are serialized by one lock.
	/// </summary>
	[Concurrent]
	public sealed class SynchronizedDictionary<TKey, TValue>
	{
		private readonly Dictionary<TKey, TValue> _dictionary = new Dictionary<TKey, TValue>();
		private readonly object _syncRoot = new object();

		/// <summary>
		/// The value of the key; when there is none, <paramref name="createValue"/> makes it (once) and it is stored.
		/// </summary>
		public TValue GetOrCreateValue(TKey key, Func<TValue> createValue)
		{
			lock (_syncRoot)
			{
				TValue value;
				if (!_dictionary.TryGetValue(key, out value))
				{
					value = createValue();
					_dictionary.Add(key, value);
				}
				return value;
			}
		}

		/// <summary>
		/// A snapshot of the values.
		/// </summary>
		public IList<TValue> Values
		{
			get
			{
				lock (_syncRoot)
				{
					return new List<TValue>(_dictionary.Values);
				}
			}
		}

		public void Clear()
		{
			lock (_syncRoot)
			{
				_dictionary.Clear();
			}
		}
	}
}
