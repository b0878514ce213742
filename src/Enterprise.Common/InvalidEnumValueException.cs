using System;

namespace Enterprise.Common
{
	/// <summary>
	/// Thrown when a switch meets an enumeration value it does not handle.
	/// </summary>
	[Serializable]
	public class InvalidEnumValueException : Exception
	{
		public InvalidEnumValueException(Enum value)
			: base(string.Format("Unexpected value '{0}' of enumeration {1}.", value, value.GetType().FullName))
		{
		}
	}
}
