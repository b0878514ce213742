/*
 * Creates duplex service wrappers that share one endpoint describer and one set of callback
 * behaviors. Each GetWrapper call builds a new wrapper around the given callback.
 */
using System.Collections.Generic;
using System.ServiceModel.Description;

namespace Enterprise.Common.Services.Wcf
{
	public sealed class DuplexWcfServiceWrapperFactory
	{
		public DuplexWcfServiceWrapperFactory(IWcfServiceEndpointDescriber serviceEndpointDescriber, IEnumerable<IEndpointBehavior> callbackBehaviors)
		{
			_serviceEndpointDescriber = serviceEndpointDescriber;
			_callbackBehaviors = callbackBehaviors;
		}

		public IWcfServiceWrapper<T> GetWrapper<T>(object callback) where T : class
		{
			return new DuplexWcfServiceWrapper<T>(_serviceEndpointDescriber, callback, _callbackBehaviors);
		}

		private readonly IEnumerable<IEndpointBehavior> _callbackBehaviors;
		private readonly IWcfServiceEndpointDescriber _serviceEndpointDescriber;
	}
}
