/*
 * No-op delegates; IgnoreFileBlockedError passes DoNothing as its ignoring handler.
 */
namespace Enterprise.Common
{
	public static class Actions
	{
		public static void DoNothing()
		{
		}

		public static void DoNothing<T>(T value)
		{
		}
	}
}
