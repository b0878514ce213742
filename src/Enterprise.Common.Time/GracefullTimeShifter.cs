using System;

namespace Enterprise.Common.Time
{
	/// <summary>
	/// Shifts the manual time in steps, pausing after each, so that what waits on the time (timers, timeouts) sees every step.
	/// </summary>
	public sealed class GracefullTimeShifter
	{
		private readonly IManualTimeController _manualTimeController;
		private readonly ISleeper _sleeper;
		private readonly TimeSpan _defaultStep;
		private readonly TimeSpan _pauseBetweenSteps;

		public GracefullTimeShifter(IManualTimeController manualTimeController, ISleeper sleeper, TimeSpan defaultStep, TimeSpan pauseBetweenSteps)
		{
			_manualTimeController = manualTimeController;
			_sleeper = sleeper;
			_defaultStep = defaultStep;
			_pauseBetweenSteps = pauseBetweenSteps;
		}

		public void ShiftTime(TimeSpan offset)
		{
			ShiftTime(offset, _defaultStep);
		}

		/// <summary>
		/// Shifts the time by <paramref name="offset"/> (forwards or backwards) in steps of at most <paramref name="step"/>.
		/// </summary>
		public void ShiftTime(TimeSpan offset, TimeSpan step)
		{
			Guard.CheckTrue(step > TimeSpan.Zero, "The step of a time shift should be positive.");

			var remaining = offset.Duration();
			while (remaining > TimeSpan.Zero)
			{
				var currentStep = remaining < step ? remaining : step;
				_manualTimeController.ShiftTime(offset < TimeSpan.Zero ? currentStep.Negate() : currentStep);
				remaining -= currentStep;
				_sleeper.Sleep(_pauseBetweenSteps);
			}
		}
	}
}
