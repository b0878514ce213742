using System;

namespace Enterprise.Common.Threading
{
	/// <summary>
	/// A lazy value that is made once; when its factory throws, nothing is kept and the next access tries again.
	/// </summary>
	[Concurrent]
	public sealed class RecoverableLazy<T>
	{
		private readonly Func<T> _createValue;
		private readonly object _syncRoot = new object();
		private volatile bool _isValueCreated;
		private T _value;

		public RecoverableLazy(Func<T> createValue)
		{
			_createValue = createValue;
		}

		public bool IsValueCreated => _isValueCreated;

		public T Value
		{
			get
			{
				if (_isValueCreated)
				{
					return _value;
				}
				lock (_syncRoot)
				{
					if (!_isValueCreated)
					{
						_value = _createValue();
						_isValueCreated = true;
					}
					return _value;
				}
			}
		}
	}
}
