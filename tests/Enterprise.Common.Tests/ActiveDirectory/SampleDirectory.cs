using System.Collections.Generic;
using System.Security.Principal;
using ActiveDirectoryStub;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;

namespace Enterprise.Common.Tests.ActiveDirectory
{
	/// <summary>
	/// A small forest: domain corp.example with a user, a contact, groups (one nested, one named with LDAP special characters)
	/// and a "Staff" group in each of two domains.
	/// </summary>
	internal sealed class SampleDirectory
	{
		public const string Domain = "DC=corp,DC=example";
		public const string ErrorMessage = "Object cannot be resolved";

		public readonly InMemoryDirectory Directory = new InMemoryDirectory();
		public readonly InMemoryDirectoryEntry User, Contact, Admins, Nested, Special;

		public SampleDirectory()
		{
			Directory.AddDomain("corp.example", Domain);
			Directory.AddDomain("other.example", "DC=other,DC=example");
			User = Directory.Add("CN=John Doe,OU=Users," + Domain).With("cn", "John Doe").With("displayName", "John Doe")
				.With("objectClass", "top", "person", "organizationalPerson", "user").With("objectCategory", "user")
				.With("sAMAccountName", "jdoe").With("mail", "jdoe@corp.example").With("objectSid", Sid("S-1-5-21-1-2-3-1001"));
			Contact = Directory.Add("CN=Vendor,OU=Contacts," + Domain).With("cn", "Vendor")
				.With("objectClass", "top", "person", "organizationalPerson", "contact");
			Nested = Group("Nested", "OU=Groups," + Domain, "S-1-5-21-1-2-3-1102");
			Special = Group("R&D (EU)*", "OU=Groups," + Domain, "S-1-5-21-1-2-3-1103");
			Admins = Group("Admins", "OU=Groups," + Domain, "S-1-5-21-1-2-3-1104")
				.With("member", User.DistinguishedName, Contact.DistinguishedName, Nested.DistinguishedName);
			Group("Staff", "OU=Groups," + Domain, "S-1-5-21-1-2-3-1105");
			Group("Staff", "DC=other,DC=example", "S-1-5-21-4-5-6-1105");
		}

		public static byte[] Sid(string sid)
		{
			var securityIdentifier = new SecurityIdentifier(sid);
			var bytes = new byte[securityIdentifier.BinaryLength];
			securityIdentifier.GetBinaryForm(bytes, 0);
			return bytes;
		}

		private InMemoryDirectoryEntry Group(string name, string container, string sid)
		{
			return Directory.Add($"CN={name.Replace(",", @"\,")},{container}").With("cn", name)
				.With("objectClass", "top", "group").With("objectCategory", "group").With("objectSid", Sid(sid));
		}
	}

	internal sealed class TestLogger : IComponentLogger<ActiveDirectoryLoggerEventType>
	{
		public readonly List<string> Messages = new List<string>();

		public void Write(EventSeverity severity, string eventMessage) => Messages.Add(eventMessage);

		public void Write(string eventMessage, ActiveDirectoryLoggerEventType eventType) => Messages.Add(eventType + ": " + eventMessage);
	}

	internal sealed class TestResources : IResourceProvider
	{
		public object GetResource(string resourceName) =>
			resourceName == "AdObjectsList_ObjectCannotBeResolved" ? SampleDirectory.ErrorMessage : null;
	}
}
