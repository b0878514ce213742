using System;

namespace Enterprise.Common.Threading
{
	public static class DelayedJobExecuterExtensions
	{
		/// <summary>
		/// Runs the job every <paramref name="period"/>, the first time one period from now, until it is cancelled
		/// (by the returned job or by the canceller that the job receives).
		/// </summary>
		public static ICancelableDelayedJob StartPeriodicJob(this IDelayedJobExecuter jobExecuter, TimeSpan period, Action<ICancelableDelayedJob> job)
		{
			var periodicJob = new PeriodicJob(jobExecuter, period, job);
			periodicJob.ScheduleNext();
			return periodicJob;
		}

		private sealed class PeriodicJob : ICancelableDelayedJob
		{
			private readonly IDelayedJobExecuter _jobExecuter;
			private readonly TimeSpan _period;
			private readonly Action<ICancelableDelayedJob> _job;
			private readonly object _syncRoot = new object();
			private ICancelableDelayedJob _nextRun = EmptyCancelableDelayedJob.Instance;
			private bool _isCancelled;

			public PeriodicJob(IDelayedJobExecuter jobExecuter, TimeSpan period, Action<ICancelableDelayedJob> job)
			{
				_jobExecuter = jobExecuter;
				_period = period;
				_job = job;
			}

			public void ScheduleNext()
			{
				lock (_syncRoot)
				{
					if (!_isCancelled)
					{
						_nextRun = _jobExecuter.AddDelayedJob(_period, Run);
					}
				}
			}

			public void Cancel()
			{
				lock (_syncRoot)
				{
					_isCancelled = true;
					_nextRun.Cancel();
				}
			}

			private void Run()
			{
				try
				{
					_job(this);
				}
				finally
				{
					ScheduleNext();
				}
			}
		}
	}
}
