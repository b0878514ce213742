/*
 * Attribute for interfaces that holds a timeout. The timeout is given either as a TimeSpan string,
 * such as "00:01:30" for 90 seconds, or as a whole number of seconds.
 */
using System;
using JetBrains.Annotations;

namespace Enterprise.Common.Services.Wcf
{
	[AttributeUsage(AttributeTargets.Interface)]
	public sealed class ServiceTimeoutAttribute : Attribute
	{
		public ServiceTimeoutAttribute([NotNull] string timeout)
		{
			// TimeSpan.Parse throws if the string is not in a valid TimeSpan format.
			Timeout = TimeSpan.Parse(timeout);
		}

		public ServiceTimeoutAttribute(int seconds)
		{
			Timeout = TimeSpan.FromSeconds(seconds);
		}

		public TimeSpan Timeout { get; }
	}
}
