using System;

namespace Enterprise.Common.Aop
{
	/// <summary>
	/// Marks a string parameter that must be neither null nor empty.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field)]
	public sealed class NotEmptyAttribute : Attribute
	{
	}
}
