/*
 * Gives current UTC and local times; maps external times to internal ones.
 */
using System;

namespace Enterprise.Common
{
	public interface ICurrentTimeProvider
	{
		DateTime GetCurrentUtcTime();

		DateTime GetCurrentLocalTime();

		DateTime ToInternalTime(DateTime externalTime);
	}
}
