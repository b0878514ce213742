using System;

namespace Enterprise.Common.Services.Wcf
{
	/// <summary>
	/// A client channel to a service whose contract is known only at run time; disposing it closes the channel.
	/// </summary>
	public interface IWcfReflectedServiceWrapper : IDisposable
	{
		object GetService();
	}
}
