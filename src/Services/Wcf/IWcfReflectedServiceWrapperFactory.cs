/*
 * Builds a client channel wrapper for a run-time service type and endpoint.
 */
using System;

namespace Enterprise.Common.Services.Wcf
{
	public interface IWcfReflectedServiceWrapperFactory
	{
		IWcfReflectedServiceWrapper Create(Type serviceType, IWcfServiceEndpointDescriber serviceEndpointDescriber);
	}
}
