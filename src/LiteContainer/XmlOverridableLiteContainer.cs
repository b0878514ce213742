/*
 * Decorates another container. If an XML file exists in the container directory, a Spring
 * application context is built from it, and any identifier that context defines is served from the
 * context instead of the wrapped container. Every other call, including type lookups and
 * registration, goes straight to the wrapped container. Disposal releases the context and the
 * wrapped container once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Enterprise.Common.Helpers;
using Enterprise.Common.LiteContainer.ObjectProviders;
using Enterprise.Common.Logging;
using Enterprise.Common.Spring;
using Spring.Context;

namespace Enterprise.Common.LiteContainer
{
	/// <summary>
	/// Enables overriding container objects with an additional xml file (Override.xml by default).
	/// </summary>
	public sealed class XmlOverridableLiteContainer : ILiteContainer
	{
		private readonly ILiteContainer _ownedContainer;
		private readonly IApplicationContext _applicationContext;
		private readonly IComponentLogger _logger;
		private readonly DisposedObjectGuard _disposeGuard;

		public event Action ProvidersRegistrationIsComplete = Actions.DoNothing;

		public XmlOverridableLiteContainer(ILiteContainer ownedContainer, IComponentLogger logger) : this(ownedContainer, logger, "Override.xml")
		{
		}
		public XmlOverridableLiteContainer(ILiteContainer ownedContainer, IComponentLogger logger, string xmlFileName)
		{
			_ownedContainer = ownedContainer;
			_disposeGuard = new DisposedObjectGuard(this, true);

			var overrideXmlFilePath = Path.Combine(SpringContainerProperties.ContainerDirectoryFullPath, xmlFileName);

			// Without the file, both _applicationContext and _logger stay null, and every
			// identifier then falls through to the wrapped container.
			if (File.Exists(overrideXmlFilePath))
			{
				// This container is handed to the context, wrapped in a SpringObjectProvider under
				// the name csObjectProvider.
				_applicationContext = ParametrizedContextFactory.CreateApplicationContext(null, "file://" + overrideXmlFilePath, 
					"csObjectProvider", new SpringObjectProvider(this));
				logger.WriteInformation("XmlOverridableLiteContainer " + xmlFileName + " enabled");
			    this._logger = logger;
			}
		}

		public IEnumerable<ObjectProviderDescriptor> ObjectProviderDescriptors
		{
			get { return _ownedContainer.ObjectProviderDescriptors; }
		}

		public IObjectProvider GetObjectProvider(string objectIdentifier)
		{
		    bool isObjectOverridden = _applicationContext != null && _applicationContext.ContainsObject(objectIdentifier);
			
			if (!isObjectOverridden)
			{
				return _ownedContainer.GetObjectProvider(objectIdentifier);
			}

		    _logger.WriteInformation("Value of object: " + objectIdentifier + " was overriden in xml");
			// An override comes back as a prototype provider, so every GetObject on it asks the
			// context again; whether that yields a new object depends on the XML definition.
			return new PrototypeObjectProvider(() => _applicationContext.GetObject(objectIdentifier));
		}

		public IEnumerable<IObjectProvider> GetAllObjectProvidersForType(Type objectType)
		{
			return _ownedContainer.GetAllObjectProvidersForType(objectType);
		}

		public void Register(string objectIdentifier, Type objectType, IObjectProvider objectProvider, bool registerNew)
		{
			_ownedContainer.Register(objectIdentifier, objectType, objectProvider, registerNew);
		}

		public void OnProvidersRegistrationIsComplete()
		{
			try
			{
				ProvidersRegistrationIsComplete();
			}
			catch
			{
				// If a handler throws, the whole container, context included, is disposed before
				// the exception propagates.
				Dispose();
				throw;
			}
		}

		public void Dispose()
		{
			_disposeGuard.DisposeOnce(DisposeInternal);
		}

		private void DisposeInternal()
		{
			_applicationContext?.Dispose();
			_ownedContainer.Dispose();
		}
	}
}
