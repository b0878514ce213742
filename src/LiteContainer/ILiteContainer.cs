/*
 * Registry of object providers, looked up by identifier or by type. SpringObjectProvider resolves
 * an object by calling GetObjectProvider and then GetObject on the provider.
 */
using System;
using System.Collections.Generic;
using Enterprise.Common.LiteContainer.ObjectProviders;

namespace Enterprise.Common.LiteContainer
{
	public interface ILiteContainer : IDisposable
	{
		event Action ProvidersRegistrationIsComplete;

		IEnumerable<ObjectProviderDescriptor> ObjectProviderDescriptors { get; }

		IObjectProvider GetObjectProvider(string objectIdentifier);

		IEnumerable<IObjectProvider> GetAllObjectProvidersForType(Type objectType);

		void Register(string objectIdentifier, Type objectType, IObjectProvider objectProvider, bool registerNew);

		void OnProvidersRegistrationIsComplete();
	}
}
