using System;
using System.ComponentModel;
using System.Reflection;

namespace Enterprise.Common.Resources
{
	public static class EnumDescription
	{
		/// <summary>
		/// The <see cref="DescriptionAttribute"/> text of an enumeration value, or its name when it has none.
		/// </summary>
		public static string TryGet(Enum value)
		{
			var field = value.GetType().GetField(value.ToString());
			var description = field == null ? null : field.GetCustomAttribute<DescriptionAttribute>();
			return description == null ? value.ToString() : description.Description;
		}
	}
}
