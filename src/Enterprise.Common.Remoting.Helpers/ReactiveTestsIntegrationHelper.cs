using System;

namespace Enterprise.Common.Remoting.Helpers
{
	public static class ReactiveTestsIntegrationHelper
	{
		/// <summary>
		/// Environment variable naming the test environment the product runs in under reactive tests.
		/// </summary>
		public const string EnvironmentNameVariable = "REACTIVE_TESTS_ENVIRONMENT";

		/// <returns>The name of the reactive tests environment; null when the product runs outside of one.</returns>
		public static string GetEnvironmentName()
		{
			return Environment.GetEnvironmentVariable(EnvironmentNameVariable);
		}
	}
}
