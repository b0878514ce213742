/*
 * Memberless marker attribute for constructors, methods, parameters and return values.
 */
using System;

namespace Enterprise.Common
{
	[AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public sealed class NullIsOkAttribute : Attribute
	{}
}
