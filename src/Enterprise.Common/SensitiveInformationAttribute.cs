/*
 * Memberless marker attribute for properties, interfaces, parameters and return values.
 */
using System;

namespace Enterprise.Common
{
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Interface | AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public sealed class SensitiveInformationAttribute : Attribute
	{
	}
}
