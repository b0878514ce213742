/*
 * Drives ManualTimeControllerTestFacade against frozen manual time. Fakes serves as the service
 * time provider, the support-information logger and the sleeper. Its Sleep records the current
 * time instead of waiting, so the steps of a graceful shift appear in the same log as the
 * controller's messages. xUnit builds a new class instance for each test, so every test starts
 * with fresh time and an empty log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common.Logging;
using Enterprise.Common.Services;
using Enterprise.Common.Time;
using Xunit;

namespace Enterprise.Common.Tests.Wcf
{
	public sealed class TimeControllerTests
	{
		private sealed class Fakes : IServiceTimeProvider, ISupportInformationLogger, ISleeper
		{
			/// <summary>
			/// Frozen, so repeated reads return the same value until the time is shifted or
			/// unfrozen.
			/// </summary>
			public readonly ManualDrivenCurrentTimeProvider Time = new ManualDrivenCurrentTimeProvider(isTimeFrozen: true);
			public readonly List<string> Log = new List<string>();

			public DateTime GetCurrentUtcTime() => Time.GetCurrentUtcTime();

			void ISupportInformationLogger.Log(string message) => Log.Add(message);

			/// <summary>
			/// Logs "step HH:mm" at the current time and returns immediately, so a graceful shift
			/// can be traced without waiting.
			/// </summary>
			public void Sleep(TimeSpan timeSpan) => Log.Add("step " + Time.GetCurrentUtcTime().ToString("HH:mm"));
		}

		private readonly Fakes _fakes = new Fakes();
		private readonly ManualTimeControllerTestFacade _facade;

		public TimeControllerTests()
		{
			// Steps of one hour with no pause between them.
			var shifter = new GracefullTimeShifter(_fakes.Time, _fakes, TimeSpan.FromHours(1), TimeSpan.Zero);
			_facade = new ManualTimeControllerTestFacade(_fakes.Time, _fakes, _fakes.Time, shifter, _fakes);
		}

		[Fact]
		public void ShiftsFreezesAndUnfreezesTheTime()
		{
			var start = _facade.GetCurrentUtcTime();

			_facade.ShiftTime(TimeSpan.FromDays(1));
			Assert.Equal(start.AddDays(1), _facade.GetCurrentUtcTime());
			Assert.StartsWith("Time was shifted for 1.00:00:00", _fakes.Log[0]);

			_facade.UnfreezeTime();
			Assert.NotEqual(start.AddDays(1), _facade.GetCurrentUtcTime());
			_facade.FreezeTime();
			var frozen = _facade.GetCurrentUtcTime();
			Assert.Equal(frozen, _facade.GetCurrentUtcTime());
			// The two entries after the shift message, at indexes 1 and 2, come from the unfreeze
			// and the freeze, in that order.
			Assert.Equal(new[] { "The passage of time is resumed.", "The passage of time is stopped." }, _fakes.Log.GetRange(1, 2));
		}

		[Fact]
		public void ShiftsGracefullyInSteps_TheLastOneShorter()
		{
			var start = _facade.GetCurrentUtcTime();

			// 150 minutes in one-hour steps gives 60, 60 and a final 30, logged at +1:00, +2:00
			// and +2:30.
			_facade.ShiftTimeGracefully(TimeSpan.FromMinutes(150));

			Assert.Equal(start.AddMinutes(150), _facade.GetCurrentUtcTime());
			Assert.Equal(new[] { start.AddHours(1), start.AddHours(2), start.AddMinutes(150) }.Select(t => "step " + t.ToString("HH:mm")), _fakes.Log);
		}

		[Fact]
		public void RefusesAShiftOfIntMaxValueMillisecondsOrMore()
		{
			var start = _facade.GetCurrentUtcTime();

			// int.MaxValue milliseconds, about 24.8 days, is refused, and the time stays where it
			// was.
			Assert.Throws<ContractViolationException>(() => _facade.ShiftTime(TimeSpan.FromMilliseconds(int.MaxValue)));

			Assert.Equal(start, _facade.GetCurrentUtcTime());
		}
	}
}
