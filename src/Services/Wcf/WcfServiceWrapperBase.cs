/*
 * Opens a WCF client channel for a service type. Initialize gets the address and binding from the
 * describer and lets the derived class build the factory and channel. It applies the
 * configurator's endpoint identity and credentials, the execution-context behavior and an optional
 * ServiceTimeoutAttribute, then opens the channel. Until Initialize has run, GetService gives null
 * and State throws. Dispose closes what is opened and aborts the rest, channel before factory.
 */
using System;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Enterprise.Common.Logging.ExecutionContext;

namespace Enterprise.Common.Services.Wcf
{
	/// <summary>
	/// Opens a channel to the endpoint that the describer names for a service type, with the client-side security settings applied.
	/// </summary>
	public abstract class WcfServiceWrapperBase<TService, TChannelFactory> : IDisposable
		where TService : class
		where TChannelFactory : ChannelFactory
	{
		private readonly IClientSideSecuritySettingsConfigurator _clientSideSecuritySettingsConfigurator;
		private TChannelFactory _channelFactory;
		private TService _service;

		protected WcfServiceWrapperBase(IClientSideSecuritySettingsConfigurator clientSideSecuritySettingsConfigurator)
		{
			_clientSideSecuritySettingsConfigurator = clientSideSecuritySettingsConfigurator;
		}

		/// <summary>
		/// The state of the channel; a channel that is not opened (faulted, closed) is not to be used any more.
		/// </summary>
		public CommunicationState State => ((ICommunicationObject)_service).State;

		public TService GetService()
		{
			return _service;
		}

		protected void Initialize(Type serviceType, IWcfServiceEndpointDescriber serviceEndpointDescriber)
		{
			var endpointAddress = serviceEndpointDescriber.GetEndpointAddress(serviceType);
			var address = new EndpointAddress(new Uri(endpointAddress), _clientSideSecuritySettingsConfigurator.GetEndpointIdentity(endpointAddress));

			_channelFactory = CreateChannelFactory(serviceType, serviceEndpointDescriber.GetBinding(serviceType), address);
			// Credentials and the behavior are set on the factory before CreateChannel, because
			// WCF opens the factory with its first channel and takes no description changes after
			// that.
			_clientSideSecuritySettingsConfigurator.ConfigureClientCredentials(_channelFactory.Credentials);
			_channelFactory.Endpoint.Behaviors.Add(new PropagadeExecutionContextBehavior());

			_service = CreateChannel(_channelFactory);
			var serviceTimeout = serviceType.GetCustomAttribute<ServiceTimeoutAttribute>();
			if (serviceTimeout != null)
			{
				((IContextChannel)_service).OperationTimeout = serviceTimeout.Timeout;
			}

			try
			{
				((ICommunicationObject)_service).Open();
			}
			catch
			{
				// Dispose releases the channel and the factory, so a failed Initialize leaks
				// neither; the bare throw keeps the original exception and stack.
				Dispose();
				throw;
			}
		}

		protected abstract TChannelFactory CreateChannelFactory(Type serviceType, Binding binding, EndpointAddress address);

		protected abstract TService CreateChannel(TChannelFactory channelFactory);

		public void Dispose()
		{
			CloseOrAbort(_service as ICommunicationObject);
			CloseOrAbort(_channelFactory);
		}

		private static void CloseOrAbort(ICommunicationObject communicationObject)
		{
			if (communicationObject == null)
			{
				return;
			}

			try
			{
				if (communicationObject.State == CommunicationState.Opened)
				{
					communicationObject.Close();
					return;
				}
			}
			catch (CommunicationException)
			{
			}
			catch (TimeoutException)
			{
			}

			// Reached when the object was not Opened (created, faulted or closed) or Close failed
			// with a communication or timeout exception; any other exception from Close propagates
			// without Abort.
			communicationObject.Abort();
		}
	}
}
