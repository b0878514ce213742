/*
 * WCF client wrapper for duplex contracts. It always uses
 * WindowsClientSideSecuritySettingsConfigurator.Instance for security. Each channel factory it
 * creates is bound to an InstanceContext around the supplied callback object, and the callback
 * behaviors are added to that factory's endpoint.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace Enterprise.Common.Services.Wcf
{
	public sealed class DuplexWcfServiceWrapper<TService> : WcfServiceWrapperBase<TService, DuplexChannelFactory<TService>>, IWcfServiceWrapper<TService> where TService : class
	{
		public DuplexWcfServiceWrapper(IWcfServiceEndpointDescriber wcfServiceEndpointDescriber, object callback, IEnumerable<IEndpointBehavior> callbackBehaviors)
			: base(WindowsClientSideSecuritySettingsConfigurator.Instance)
		{
			// Both fields are set before Initialize, and CreateChannelFactory reads them.
			_callback = callback;
			_callbackBehaviors = callbackBehaviors;

			Initialize(typeof(TService), wcfServiceEndpointDescriber);
		}

		protected override DuplexChannelFactory<TService> CreateChannelFactory(System.Type serviceType, Binding binding, EndpointAddress address)
		{
			var context = new InstanceContext(_callback);
			var result = new DuplexChannelFactory<TService>(context, binding, address);

			// The behaviors sequence is enumerated again for each factory, so every factory gets
			// all of them.
			foreach (var behavior in _callbackBehaviors)
			{
				result.Endpoint.Behaviors.Add(behavior);
			}

			return result;
		}

		protected override TService CreateChannel(DuplexChannelFactory<TService> channelFactory)
		{
			return channelFactory.CreateChannel();
		}

		private readonly object _callback;
		private readonly IEnumerable<IEndpointBehavior> _callbackBehaviors;
	}
}
