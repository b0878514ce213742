/*
 * Wraps a WCF service so callers keep one proxy while the connection behind it can be rebuilt.
 * Each call made through the proxy asks GetServiceCore for a channel. Under a lock, GetServiceCore
 * discards the inner wrapper if it is neither Opened nor Opening, builds a new one if needed, and
 * returns its service.
 */
using System;
using System.ServiceModel;
using JetBrains.Annotations;

namespace Enterprise.Common.Services.Wcf
{
	public sealed class ReconnectingServiceWrapper : IWcfReflectedServiceWrapper
	{
		public ReconnectingServiceWrapper([NotNull] IWcfServiceEndpointDescriber wcfServiceEndpointDescriber, [NotNull] Type serviceType,
			[NotNull] IClientSideSecuritySettingsConfigurator clientSideSecuritySettingsConfigurator)
		{
			_wcfServiceEndpointDescriber = wcfServiceEndpointDescriber;
			_serviceType = serviceType;
			_clientSideSecuritySettingsConfigurator = clientSideSecuritySettingsConfigurator;
			// The finalize action does nothing, so channels are not disposed after each call; the
			// cached wrapper owns them.
			_service = DelegatingProxy.GetProxy(_serviceType, GetServiceCore, Actions.DoNothing);
		}

		public void Dispose()
		{
			_serviceWrapper?.Dispose();
		}

		public object GetService()
		{
			return _service;
		}

		private object GetServiceCore()
		{
			lock (_syncRoot)
			{
				// A wrapper in any other state, such as Faulted or Closed, is disposed and
				// replaced on the next call.
				if (_serviceWrapper != null
					&& _serviceWrapper.State != CommunicationState.Opened
					&& _serviceWrapper.State != CommunicationState.Opening)
				{
					_serviceWrapper.Dispose();
					_serviceWrapper = null;
				}

				if (_serviceWrapper == null)
				{
					_serviceWrapper = new WcfReflectedServiceWrapper(_serviceType, _wcfServiceEndpointDescriber, _clientSideSecuritySettingsConfigurator);
				}

				return _serviceWrapper.GetService();
			}
		}

		private readonly IClientSideSecuritySettingsConfigurator _clientSideSecuritySettingsConfigurator;
		private readonly object _service;
		private readonly object _syncRoot = new object();
		private readonly IWcfServiceEndpointDescriber _wcfServiceEndpointDescriber;
		private readonly Type _serviceType;
		private WcfReflectedServiceWrapper _serviceWrapper;
	}
}
