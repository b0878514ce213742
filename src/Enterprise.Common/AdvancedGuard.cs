using System;
using System.Linq;

namespace Enterprise.Common
{
	public static class AdvancedGuard
	{
		/// <summary>
		/// Checks every property of an anonymous object, <c>new { a, b }</c>, and names the first one that is null.
		/// </summary>
		public static void CheckValuesNotNull<T>(T values)
			where T : class
		{
			var nullProperty = typeof(T).GetProperties().FirstOrDefault(property => property.GetValue(values) == null);
			if (nullProperty != null)
			{
				throw new ArgumentNullException(nullProperty.Name);
			}
		}
	}
}
