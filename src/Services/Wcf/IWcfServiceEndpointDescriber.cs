using System;
using System.ServiceModel.Channels;

namespace Enterprise.Common.Services.Wcf
{
	/// <summary>
	/// Tells which binding and address serve a service contract.
	/// </summary>
	public interface IWcfServiceEndpointDescriber
	{
		Binding GetBinding(Type serviceType);

		string GetEndpointAddress(Type serviceType);
	}
}
