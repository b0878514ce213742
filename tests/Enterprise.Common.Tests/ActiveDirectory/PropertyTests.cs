/*
 * Tests two wrappers over directory attribute values: the adapter around a
 * System.DirectoryServices PropertyCollection, and ObjectSelection, which turns a name-to-value
 * dictionary into typed attributes.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Reflection;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Interop.Interfaces;
using Xunit;

namespace Enterprise.Common.Tests.ActiveDirectory
{
	public sealed class PropertyTests
	{
		[Fact]
		public void PropertyCollection_WrapsDirectoryServicesValues()
		{
			// System.DirectoryServices makes its PropertyCollection only for a bound entry; its own constructor makes one here.
			var wrapped = (System.DirectoryServices.PropertyCollection)Activator.CreateInstance(typeof(System.DirectoryServices.PropertyCollection),
				BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new object[] { new DirectoryEntry() }, null);
			// Two values on "member" make the attribute multi-valued. This lets the test tell
			// GetStringValues, which gives all values in order, from Value, which gives the first.
			wrapped["member"].Add("CN=A,DC=corp");
			wrapped["member"].Add("CN=B,DC=corp");
			var properties = new Enterprise.Common.ActiveDirectory.PropertyCollection(wrapped);

			Assert.Equal(new[] { "CN=A,DC=corp", "CN=B,DC=corp" }, properties["member"].GetStringValues());
			Assert.Equal("CN=A,DC=corp", properties["member"].Value.GetString());
			Assert.False(properties.Contains("cn"));
		}

		[Fact]
		public void GetAdAttributes_LeavesOutAttributesWithoutValue()
		{
			var guid = Guid.NewGuid();
			// "mail" maps to null, which is the case GetAdAttributes must drop. The GUID is passed
			// as its byte array, so GetGuid has to turn it back into the same Guid.
			var selection = new ObjectSelection(new Dictionary<string, object> { ["objectGUID"] = guid.ToByteArray(), ["mail"] = null });

			var attributes = selection.GetAdAttributes();

			Assert.Equal(new[] { "objectGUID" }, attributes.Keys);
			Assert.Equal(guid, attributes["objectGUID"].GetGuid());
		}
	}
}
