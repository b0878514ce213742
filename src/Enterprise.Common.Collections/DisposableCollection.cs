using System;
using System.Collections;
using System.Collections.Generic;

namespace Enterprise.Common.Collections
{
	/// <summary>
	/// A list of disposable items that disposes them all when it is disposed.
	/// </summary>
	public sealed class DisposableCollection<T> : IEnumerable<T>, IDisposable
		where T : IDisposable
	{
		private readonly List<T> _items;

		public DisposableCollection(IEnumerable<T> items)
		{
			_items = new List<T>(items);
		}

		public IEnumerator<T> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public void Dispose()
		{
			_items.ForEach(item => item.DisposeIfDisposable());
			_items.Clear();
		}
	}
}
