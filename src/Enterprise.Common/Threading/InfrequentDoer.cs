using System;

namespace Enterprise.Common.Threading
{
	/// <summary>
	/// Runs an action at most once per period.
	/// </summary>
	[Concurrent]
	public sealed class InfrequentDoer
	{
		private readonly TimeSpan _period;
		private readonly ICurrentTimeProvider _currentTimeProvider;
		private readonly object _syncRoot = new object();
		private DateTime? _lastDoneUtcTime;

		/// <param name="period">The least time between two runs.</param>
		/// <param name="currentTimeProvider">The clock.</param>
		/// <param name="isFirstRunDelayed">When true, the first run also waits one period after the creation.</param>
		public InfrequentDoer(TimeSpan period, ICurrentTimeProvider currentTimeProvider, bool isFirstRunDelayed)
		{
			_period = period;
			_currentTimeProvider = currentTimeProvider;
			if (isFirstRunDelayed)
			{
				_lastDoneUtcTime = currentTimeProvider.GetCurrentUtcTime();
			}
		}

		/// <returns>True when the action ran.</returns>
		public bool InfrequentDo(Action action)
		{
			lock (_syncRoot)
			{
				var now = _currentTimeProvider.GetCurrentUtcTime();
				if (_lastDoneUtcTime.HasValue && now - _lastDoneUtcTime.Value < _period)
				{
					return false;
				}
				action();
				_lastDoneUtcTime = now;
				return true;
			}
		}
	}
}
