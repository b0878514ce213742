using System;

namespace Enterprise.Common
{
	/// <summary>
	/// An exception whose message can be shown to the user as it is.
	/// </summary>
	[Serializable]
	public class HumanReadableException : Exception
	{
		public HumanReadableException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
