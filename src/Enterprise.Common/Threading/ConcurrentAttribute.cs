using System;

namespace Enterprise.Common.Threading
{
	/// <summary>
	/// Marks a type whose members may be called from several threads at once.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
	public sealed class ConcurrentAttribute : Attribute
	{
	}
}
