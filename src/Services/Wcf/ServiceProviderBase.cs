/*
 * Service provider that keeps one reflected service wrapper per service type. The wrapper is
 * created from the factory the first time its type is requested. Each GetService call returns that
 * wrapper's GetService result. Dispose disposes every cached wrapper and empties the cache, so a
 * later request builds a new wrapper.
 */
using System;
using Enterprise.Common.Threading.SynchronizedCollections;

namespace Enterprise.Common.Services.Wcf
{
	public abstract class ServiceProviderBase : IDisposableServiceProvider
	{
		protected ServiceProviderBase(IWcfServiceEndpointDescriber serviceEndpointDescriber, IWcfReflectedServiceWrapperFactory wrapperFactory)
		{
			_serviceEndpointDescriber = serviceEndpointDescriber;
			_wrapperFactory = wrapperFactory;
		}

		public object GetService(Type serviceType)
		{
			// The synchronized dictionary's GetOrCreateValue creates the wrapper for each service
			// type on first use.
			return _wrappers.GetOrCreateValue(serviceType, () => _wrapperFactory.Create(serviceType, _serviceEndpointDescriber)).GetService();
		}

		public void Dispose()
		{
			foreach (var wrapper in _wrappers.Values)
			{
				wrapper.Dispose();
			}

			_wrappers.Clear();
		}

		private readonly IWcfServiceEndpointDescriber _serviceEndpointDescriber;
		private readonly SynchronizedDictionary<Type, IWcfReflectedServiceWrapper> _wrappers = new SynchronizedDictionary<Type, IWcfReflectedServiceWrapper>();
		private readonly IWcfReflectedServiceWrapperFactory _wrapperFactory;
	}
}
