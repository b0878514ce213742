/*
 * Shared default minimum thread pool size, set to 100.
 */
namespace Enterprise.Common
{
	public static class ThreadPoolSettings
	{
		public static readonly int DefaultMinThreadPoolSize = 100;
	}
}
