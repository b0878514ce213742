/*
 * Ready-made delegates: GetTrue and GetFalse<T> ignore their argument, and GetSelf returns it
 * unchanged.
 */
namespace Enterprise.Common
{
	public static class Functions
	{
		public static bool GetFalse()
		{
			return false;
		}

		public static bool GetTrue<T>(T value)
		{
			return true;
		}

		public static bool GetFalse<T>(T value)
		{
			return false;
		}

		public static T GetSelf<T>(T value)
		{
			return value;
		}
	}
}
