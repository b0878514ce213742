/*
 * Test-facing wrapper that forwards time control to injected collaborators and logs each freeze,
 * unfreeze and direct shift. UTC and local readings come from two different providers: the service
 * time provider and the current time provider. Gradual shifts go to GracefullTimeShifter and are
 * not logged. ShiftTime moves the manual controller in one step and then logs the new time.
 */
using System;
using Enterprise.Common.Logging;
using Enterprise.Common.Services;
using Enterprise.Common.Time;

namespace Enterprise.Common
{
	public sealed class ManualTimeControllerTestFacade : IManualTimeControllerTestFacade
	{
		private readonly IManualTimeController _manualTimeController;
		private readonly IServiceTimeProvider _serviceTimeProvider;
		private readonly ICurrentTimeProvider _currentTimeProvider;
		private readonly GracefullTimeShifter _gracefullTimeShifter;
		private readonly ISupportInformationLogger _logger;

		public ManualTimeControllerTestFacade(
			IManualTimeController manualTimeController,
			IServiceTimeProvider serviceTimeProvider,
			ICurrentTimeProvider currentTimeProvider,
			GracefullTimeShifter gracefullTimeShifter,
			ISupportInformationLogger logger)
		{
			_manualTimeController = manualTimeController;
			_serviceTimeProvider = serviceTimeProvider;
			_logger = logger;
			_currentTimeProvider = currentTimeProvider;
			_gracefullTimeShifter = gracefullTimeShifter;
		}

		public DateTime GetCurrentUtcTime()
		{
			return _serviceTimeProvider.GetCurrentUtcTime();
		}

		public DateTime GetCurrentLocalTime()
		{
			return _currentTimeProvider.GetCurrentLocalTime();
		}

		public void ShiftTimeGracefully(TimeSpan offset)
		{
			_gracefullTimeShifter.ShiftTime(offset);
		}

		public void ShiftTimeGracefullyWithSpecifiedStep(TimeSpan offset, TimeSpan step)
		{
			_gracefullTimeShifter.ShiftTime(offset, step);
		}

		public void FreezeTime()
		{
			_manualTimeController.FreezeTime();
			_logger.Log("The passage of time is stopped.");
		}

		public void UnfreezeTime()
		{
			_manualTimeController.UnfreezeTime();
			_logger.Log("The passage of time is resumed.");
		}

		public void ShiftTime(TimeSpan offset)
		{
			// Only offsets below int.MaxValue milliseconds (about 24 days 20.5 hours) pass.
			// Negative offsets of any size pass too. Larger forward jumps must go through
			// ShiftTimeGracefully.
			Guard.CheckTrue(offset < TimeSpan.FromMilliseconds(int.MaxValue),
				"Can't shift time more than int.MaxValue in milliseconds because it leads timeout during outproc operation in " +
				"TimeoutingObjectPool. Use ShiftTimeGracefully with large time step (for example, one day)");

			_manualTimeController.ShiftTime(offset);
			// The logged time is read after the shift from the service time provider, not from the
			// manual controller.
			_logger.Log(string.Format("Time was shifted for {0} and now is equal to {1} UTC.", offset, _serviceTimeProvider.GetCurrentUtcTime()));
		}
	}
}
