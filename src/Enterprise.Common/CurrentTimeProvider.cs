using System;

namespace Enterprise.Common
{
	/// <summary>
	/// The system clock; the local time is the UTC time in the given time zone.
	/// </summary>
	public class CurrentTimeProvider : ICurrentTimeProvider
	{
		private readonly TimeZoneInfo _timeZone;

		public CurrentTimeProvider() : this(TimeZoneInfo.Local)
		{
		}

		public CurrentTimeProvider(TimeZoneInfo timeZone)
		{
			_timeZone = timeZone;
		}

		public virtual DateTime GetCurrentUtcTime()
		{
			return DateTime.UtcNow;
		}

		public DateTime GetCurrentLocalTime()
		{
			return TimeZoneInfo.ConvertTimeFromUtc(GetCurrentUtcTime(), _timeZone);
		}

		public virtual DateTime ToInternalTime(DateTime externalTime)
		{
			return externalTime;
		}
	}
}
