using System;

namespace Enterprise.Common.Threading
{
	/// <summary>
	/// A piece of work handed to a job executer.
	/// </summary>
	public sealed class Job
	{
		public Job(Action action)
		{
			Action = action;
		}

		public Action Action { get; }
	}
}
