/*
 * Test clock whose reading is either the base clock or an instant captured when time is frozen,
 * plus an offset that ShiftTime accumulates. ToInternalTime adds the same offset.
 */
using System;

namespace Enterprise.Common
{
	public sealed class ManualDrivenCurrentTimeProvider : CurrentTimeProvider, IManualTimeController
	{
		public ManualDrivenCurrentTimeProvider(bool isTimeFrozen = false)
			: base(TimeZoneInfo.Local)
		{
			if (isTimeFrozen)
			{
				_isTimeStopped = true;
				_currentUtcTime = DateTime.UtcNow;
			}
		}

		public override DateTime GetCurrentUtcTime()
		{
			// Unfreezing drops the captured instant and reads the base clock again, so the reading
			// jumps to real time plus offset.
			var time = _isTimeStopped ? _currentUtcTime : base.GetCurrentUtcTime();
			return time + _currentOffset;
		}

		public void ShiftTime(TimeSpan offset)
		{
			_currentOffset += offset;
		}

		public void FreezeTime()
		{
			if (!_isTimeStopped)
			{
				_isTimeStopped = true;
				_currentUtcTime = DateTime.UtcNow;
			}
		}

		public void UnfreezeTime()
		{
			_isTimeStopped = false;
		}

		public override DateTime ToInternalTime(DateTime externalTime)
		{
			return externalTime + _currentOffset;
		}

		private TimeSpan _currentOffset;
		private DateTime _currentUtcTime;
		private bool _isTimeStopped;
	}
}
