/*
 * Handle to a scheduled run; PeriodicJob's Cancel stops later runs, EmptyCancelableDelayedJob's
 * does nothing.
 */
namespace Enterprise.Common.Threading
{
	public interface ICancelableDelayedJob
	{
		void Cancel();
	}
}
