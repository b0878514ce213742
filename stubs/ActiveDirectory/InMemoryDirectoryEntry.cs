// Stand-in for an object of an Active Directory server: its attributes with their raw values (strings, numbers,
// byte arrays as objectGUID and objectSid are), and the IDirectoryEntry view that InMemoryDirectory hands out.
using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common.ActiveDirectory;

namespace ActiveDirectoryStub
{
	public sealed class InMemoryDirectoryEntry
	{
		private readonly Dictionary<string, object[]> _attributes = new Dictionary<string, object[]>(StringComparer.OrdinalIgnoreCase);

		public string DistinguishedName => (string)GetValues("distinguishedName").Single();

		public Guid ObjectGuid => new Guid((byte[])GetValues("objectGUID").Single());

		/// <summary>
		/// Sets the values of an attribute (no values: takes the attribute away).
		/// </summary>
		public InMemoryDirectoryEntry With(string attribute, params object[] values)
		{
			_attributes[attribute] = values;
			return this;
		}

		internal bool Contains(string attribute)
		{
			return GetValues(attribute).Length > 0;
		}

		internal object[] GetValues(string attribute)
		{
			return _attributes.TryGetValue(attribute, out var values) ? values : new object[0];
		}
	}

	internal sealed class InMemoryDirectoryEntryView : IDirectoryEntry, IPropertyCollection
	{
		private readonly InMemoryDirectoryEntry _entry;

		public InMemoryDirectoryEntryView(InMemoryDirectoryEntry entry)
		{
			_entry = entry;
		}

		public IPropertyCollection Properties => this;

		public IPropertyValueCollection this[string propertyName] =>
			new InMemoryPropertyValues(_entry.GetValues(propertyName).Select(value => new AdPropertyValue(value)).ToArray());

		public bool Contains(string propertyName)
		{
			return _entry.Contains(propertyName);
		}

		public void Dispose()
		{
		}
	}

	internal sealed class InMemoryPropertyValues : IPropertyValueCollection
	{
		public InMemoryPropertyValues(AdPropertyValue[] values)
		{
			Values = values;
		}

		public AdPropertyValue Value => Values.FirstOrDefault();

		public AdPropertyValue[] Values { get; }
	}
}
