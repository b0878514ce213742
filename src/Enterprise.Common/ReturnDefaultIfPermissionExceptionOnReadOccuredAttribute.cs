using System;

namespace Enterprise.Common
{
	/// <summary>
	/// Used to announce that property/method cannot return result (or raise exception) due to PermissionDeniedException.
	/// Default value should be returned.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
	public sealed class ReturnDefaultIfPermissionExceptionOnReadOccuredAttribute : Attribute
	{
	}
}
