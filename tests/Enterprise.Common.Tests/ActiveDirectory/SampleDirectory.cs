/*
 * Builds one in-memory directory for the Active Directory tests: two domains, a user, a contact
 * and five groups, each with the attributes the code under test reads. Admins lists the user, the
 * contact and the Nested group as members, so expanding its membership meets each object kind. The
 * two "Staff" groups have the same name in different domains, so a lookup by that name finds two
 * matches. TestResources supplies the one localized string the tests compare error output with.
 */
using System.Security.Principal;
using ActiveDirectoryStub;
using Enterprise.Common.Localizing;

namespace Enterprise.Common.Tests.ActiveDirectory
{
	/// <summary>
	/// Domain corp.example with a user, a contact and groups (one nested, one with LDAP special characters); "Staff" in two domains.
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
				.With("objectClass", "person", "user").With("objectCategory", "user")
				.With("sAMAccountName", "jdoe").With("mail", "jdoe@corp.example").With("objectSid", Sid("S-1-5-21-1-2-3-1001"));
			Contact = Directory.Add("CN=Vendor,OU=Contacts," + Domain).With("cn", "Vendor")
				.With("objectClass", "person", "contact");
			Nested = Group("Nested", "OU=Groups," + Domain, "S-1-5-21-1-2-3-1102");
			Special = Group("R&D (EU)*", "OU=Groups," + Domain, "S-1-5-21-1-2-3-1103");
			Admins = Group("Admins", "OU=Groups," + Domain, "S-1-5-21-1-2-3-1104")
				.With("member", User.DistinguishedName, Contact.DistinguishedName, Nested.DistinguishedName);
			Group("Staff", "OU=Groups," + Domain, "S-1-5-21-1-2-3-1105");
			Group("Staff", "DC=other,DC=example", "S-1-5-21-4-5-6-1105");
		}

		/// <summary>
		/// Converts a SID string to the binary form that objectSid holds. BinaryLength sizes the
		/// buffer exactly, and GetBinaryForm fills it from offset 0.
		/// </summary>
		public static byte[] Sid(string sid)
		{
			var securityIdentifier = new SecurityIdentifier(sid);
			var bytes = new byte[securityIdentifier.BinaryLength];
			securityIdentifier.GetBinaryForm(bytes, 0);
			return bytes;
		}

		private InMemoryDirectoryEntry Group(string name, string container, string sid)
		{
			// A comma in the name is escaped with a backslash, because a bare comma would split
			// the relative name into two DN components. "R&D (EU)*" has no comma and is kept as
			// written.
			return Directory.Add($"CN={name.Replace(",", @"\,")},{container}").With("cn", name)
				.With("objectClass", "group").With("objectCategory", "group").With("objectSid", Sid(sid));
		}
	}

	internal sealed class TestResources : IResourceProvider
	{
		/// <summary>
		/// Any other resource name gives null.
		/// </summary>
		public object GetResource(string resourceName) =>
			resourceName == "AdObjectsList_ObjectCannotBeResolved" ? SampleDirectory.ErrorMessage : null;
	}
}
