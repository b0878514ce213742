/*
 * Class-level marker attribute carrying an optional free-text Reason.
 */
using System;

namespace Enterprise.Common
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class NullIsOkForMembersAttribute : Attribute
	{
		public string Reason { get; set; }
	}
}
