/*
 * Opens a client channel for a service contract whose type is known only at run time. Its two
 * overrides use reflection where generics would work at compile time: they close ChannelFactory<T>
 * over the contract type, then call that factory's CreateChannel.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Enterprise.Common.Services.Wcf
{
	/// <summary>
	/// A channel to a service whose contract type is known only at run time.
	/// </summary>
	public sealed class WcfReflectedServiceWrapper : WcfServiceWrapperBase<object, ChannelFactory>, IWcfReflectedServiceWrapper
	{
		public WcfReflectedServiceWrapper(Type serviceType, IWcfServiceEndpointDescriber wcfServiceEndpointDescriber,
			IClientSideSecuritySettingsConfigurator clientSideSecuritySettingsConfigurator)
			: base(clientSideSecuritySettingsConfigurator)
		{
			Initialize(serviceType, wcfServiceEndpointDescriber);
		}

		protected override ChannelFactory CreateChannelFactory(Type serviceType, Binding binding, EndpointAddress address)
		{
			// Uses the ChannelFactory<T>(Binding, EndpointAddress) constructor.
			return (ChannelFactory)Activator.CreateInstance(typeof(ChannelFactory<>).MakeGenericType(serviceType), binding, address);
		}

		protected override object CreateChannel(ChannelFactory channelFactory)
		{
			// Type.EmptyTypes picks the parameterless overload, because the non-generic
			// ChannelFactory has no CreateChannel.
			return channelFactory.GetType().GetMethod("CreateChannel", Type.EmptyTypes).Invoke(channelFactory, null);
		}
	}
}
