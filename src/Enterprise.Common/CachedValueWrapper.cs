/*
 * Each Value read hands a reload of the delegate's result to an InfrequentDoer set to ten minutes,
 * then returns the stored field, which is default(TValue) until a reload has run.
 */
using System;
using Enterprise.Common.Threading;

namespace Enterprise.Common
{
	public sealed class CachedValueWrapper<TValue>
	{
		public CachedValueWrapper(Func<TValue> getValueFunc)
		{
			_getValueFunc = getValueFunc;
			_infrequentDoer = new InfrequentDoer(TimeSpan.FromMinutes(10), new CurrentTimeProvider(), false);
		}

		public TValue Value
		{
			get
			{
				_infrequentDoer.InfrequentDo(() => _cachedValue = _getValueFunc());
				return _cachedValue;
			}
		}

		private TValue _cachedValue;
		private readonly Func<TValue> _getValueFunc;
		private readonly InfrequentDoer _infrequentDoer;
	}
}
