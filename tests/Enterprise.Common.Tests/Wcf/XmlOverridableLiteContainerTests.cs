/*
 * Tests XmlOverridableLiteContainer against a stub owned container. The test writes an XML object
 * definition into the container directory and wraps the stub. It then checks that the id named in
 * the XML resolves from the XML, that other ids fall through to the stub, and that the override is
 * logged. It also checks that disposing twice disposes the owned container once, and the XML file
 * is removed afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Enterprise.Common.LiteContainer;
using Enterprise.Common.LiteContainer.ObjectProviders;
using Enterprise.Common.Spring;
using Enterprise.Common.Tests.Core;
using Xunit;

namespace Enterprise.Common.Tests.Wcf
{
	public sealed class XmlOverridableLiteContainerTests
	{
		public sealed class OverridingObject
		{
		}

		/// <summary>
		/// The stub answers every identifier with a prototype provider and counts how many times
		/// Dispose is called.
		/// </summary>
		private sealed class OwnedContainer : ILiteContainer
		{
			public int DisposeCount;

			public event Action ProvidersRegistrationIsComplete = Actions.DoNothing;

			public IEnumerable<ObjectProviderDescriptor> ObjectProviderDescriptors => new ObjectProviderDescriptor[0];

			/// <summary>
			/// For "other" this yields "owned other", which shows that the stub answered rather
			/// than the XML.
			/// </summary>
			public IObjectProvider GetObjectProvider(string objectIdentifier) => new PrototypeObjectProvider(() => "owned " + objectIdentifier);

			public IEnumerable<IObjectProvider> GetAllObjectProvidersForType(Type objectType) => new IObjectProvider[0];

			public void Register(string objectIdentifier, Type objectType, IObjectProvider objectProvider, bool registerNew)
			{
			}

			public void OnProvidersRegistrationIsComplete() => ProvidersRegistrationIsComplete();

			public void Dispose() => DisposeCount++;
		}

		[Fact]
		public void AnObjectNamedInTheXmlComesFromIt_OthersFromTheOwnedContainer_AndDisposeRunsOnce()
		{
			const string fileName = "WcfTestsOverride.xml";
			// The container is given only the file name, so the file must sit in the container
			// directory.
			var path = Path.Combine(SpringContainerProperties.ContainerDirectoryFullPath, fileName);
			// The assembly-qualified name lets the XML loader resolve the nested test type.
			File.WriteAllText(path, "<objects><object id=\"overridden\" type=\"" + typeof(OverridingObject).AssemblyQualifiedName + "\"/></objects>");
			try
			{
				var owned = new OwnedContainer();
				var logger = new ListLogger();
				var container = new XmlOverridableLiteContainer(owned, logger, fileName);

				Assert.IsType<OverridingObject>(container.GetObjectProvider("overridden").GetObject());
				Assert.Equal("owned other", container.GetObjectProvider("other").GetObject());
				// The exact logged text is matched, including its spelling.
				Assert.Contains("Value of object: overridden was overriden in xml", logger.Messages);

				container.Dispose();
				// This second call must not reach the owned container again.
				container.Dispose();
				Assert.Equal(1, owned.DisposeCount);
			}
			finally
			{
				// The file is deleted even when an assertion fails.
				File.Delete(path);
			}
		}
	}
}
