using System;
using System.ServiceModel;

namespace Enterprise.Common.Services
{
	/// <summary>
	/// The current time of a service's process.
	/// </summary>
	[ServiceContract]
	public interface IServiceTimeProvider
	{
		/// <summary>
		/// Returned in UTC, so values from different processes compare without time-zone
		/// conversion.
		/// </summary>
		[OperationContract]
		DateTime GetCurrentUtcTime();
	}
}
