using System;

namespace Enterprise.Common
{
	/// <summary>
	/// A bucket of <c>bucketSize</c> items leaking <c>leakageSpeedInItemsPerHour</c> items an hour;
	/// the leakage is counted in whole periods of <c>leakagePeriod</c>. An item registered into a full bucket overflows it.
	/// Not thread safe.
	/// </summary>
	public sealed class LeakyBucket
	{
		private readonly ICurrentTimeProvider _currentTimeProvider;
		private readonly int _bucketSize;
		private readonly double _itemsLeakedPerPeriod;
		private readonly TimeSpan _leakagePeriod;
		private double _itemsCount;
		private DateTime _lastLeakageTime;

		public LeakyBucket(ICurrentTimeProvider currentTimeProvider, int bucketSize, int leakageSpeedInItemsPerHour, TimeSpan leakagePeriod)
		{
			Guard.CheckTrue(bucketSize > 0, "Bucket size must be positive");
			Guard.CheckTrue(leakagePeriod > TimeSpan.Zero, "Leakage period must be positive");

			_currentTimeProvider = currentTimeProvider;
			_bucketSize = bucketSize;
			_leakagePeriod = leakagePeriod;
			_itemsLeakedPerPeriod = leakageSpeedInItemsPerHour * leakagePeriod.TotalHours;
			_lastLeakageTime = currentTimeProvider.GetCurrentUtcTime();
		}

		/// <summary>
		/// Registers an item in the bucket.
		/// </summary>
		/// <returns>true when the bucket is full: the item overflows it and is not kept</returns>
		public bool RegisterItemEndGetIfOverflown()
		{
			Leak();

			if (_itemsCount + 1 > _bucketSize)
				return true;

			_itemsCount++;
			return false;
		}

		private void Leak()
		{
			var now = _currentTimeProvider.GetCurrentUtcTime();
			if (now < _lastLeakageTime)
			{
				// The clock went back: count the periods from now on.
				_lastLeakageTime = now;
				return;
			}

			var elapsedPeriods = (now - _lastLeakageTime).Ticks / _leakagePeriod.Ticks;
			if (elapsedPeriods == 0)
				return;

			_itemsCount = Math.Max(0, _itemsCount - elapsedPeriods * _itemsLeakedPerPeriod);
			_lastLeakageTime += TimeSpan.FromTicks(elapsedPeriods * _leakagePeriod.Ticks);
		}
	}
}
