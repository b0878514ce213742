using System;

namespace Enterprise.Common
{
	/// <summary>
	/// Contract checks: a broken contract throws <see cref="ContractViolationException"/> or the exception the caller makes.
	/// </summary>
	public static class Guard
	{
		public static void CheckTrue(bool condition, string message)
		{
			if (!condition)
			{
				throw new ContractViolationException(message);
			}
		}

		public static void CheckFalse(bool condition, string message)
		{
			CheckTrue(!condition, message);
		}

		public static void CheckTrue<TException>(bool condition, Func<TException> createException)
			where TException : Exception
		{
			if (!condition)
			{
				throw createException();
			}
		}

		public static void CheckFalse<TException>(bool condition, Func<TException> createException)
			where TException : Exception
		{
			CheckTrue(!condition, createException);
		}
	}
}
