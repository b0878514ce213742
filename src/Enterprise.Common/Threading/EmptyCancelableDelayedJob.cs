namespace Enterprise.Common.Threading
{
	/// <summary>
	/// Stands for "no job scheduled": cancelling it does nothing.
	/// </summary>
	public sealed class EmptyCancelableDelayedJob : ICancelableDelayedJob
	{
		public static readonly EmptyCancelableDelayedJob Instance = new EmptyCancelableDelayedJob();

		private EmptyCancelableDelayedJob()
		{
		}

		public void Cancel()
		{
		}
	}
}
