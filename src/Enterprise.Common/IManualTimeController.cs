/*
 * Manual clock control; GracefullTimeShifter calls ShiftTime once per step.
 */
using System;

namespace Enterprise.Common
{
	public interface IManualTimeController
	{
		void ShiftTime(TimeSpan offset);

		void FreezeTime();

		void UnfreezeTime();
	}
}
