using System;

namespace Enterprise.Common
{
	/// <summary>
	/// Thrown when a contract that <see cref="Guard"/> checks is broken.
	/// </summary>
	[Serializable]
	public class ContractViolationException : Exception
	{
		public ContractViolationException(string message) : base(message)
		{
		}
	}
}
