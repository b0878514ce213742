using System;

namespace Enterprise.Common
{
	/// <summary>
	/// Lets tests drive the product's manual time: read it, shift it (at once or in steps), stop and resume it.
	/// </summary>
	public interface IManualTimeControllerTestFacade
	{
		DateTime GetCurrentUtcTime();

		DateTime GetCurrentLocalTime();

		void ShiftTimeGracefully(TimeSpan offset);

		void ShiftTimeGracefullyWithSpecifiedStep(TimeSpan offset, TimeSpan step);

		void FreezeTime();

		void UnfreezeTime();

		void ShiftTime(TimeSpan offset);
	}
}
