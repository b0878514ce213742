using System;

namespace Enterprise.Common.Services.Wcf
{
	/// <summary>
	/// A client channel to a service; disposing it closes the channel.
	/// </summary>
	public interface IWcfServiceWrapper<out TService> : IDisposable where TService : class
	{
		TService GetService();
	}
}
