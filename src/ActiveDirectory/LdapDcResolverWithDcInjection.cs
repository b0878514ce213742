/*
 * Puts a chosen domain controller into ADsPath strings that name no server, so later binds go to
 * that controller. Paths that already name a server, or that the pattern does not recognise, come
 * back unchanged with false.
 */
using System.Text.RegularExpressions;
using Enterprise.Common.ExtensionAlgorithms;

namespace Enterprise.Common.ActiveDirectory
{
	public abstract class LdapDcResolverWithDcInjection : ILdapDcResolver
	{
		protected LdapDcResolverWithDcInjection(string domainController)
		{
			DcName = domainController;
		}

		private static readonly Regex Pattern = new Regex(
			@"(?'schema'\w+://)((?'server'[^=/]+)/)?(?'path'.+)",
			RegexOptions.Compiled);
		
		public bool TryResolveDc(string path, out string pathWithResolvedDc)
		{
			if (!string.IsNullOrEmpty(DcName) && TryResolvePathWithNotProvidedServer(path, out pathWithResolvedDc))
			{
				return true;
			}

			pathWithResolvedDc = path;
			return false;
		}

		private bool TryResolvePathWithNotProvidedServer(string path, out string resolvedPath)
		{
			if (path.EqualsIgnoreCase("GC:") || path.EqualsIgnoreCase("LDAP:"))
			{
				resolvedPath = path + "//" + DcName;
				return true;
			}

			// A path of a server alone (LDAP://dc.corp) names no object: every object's path holds "=", but RootDSE's
			var match = Pattern.Match(path);
			// This is read before Success is checked. GetGroupValue returns an empty string on a
			// failed match, so Contains is still safe.
			var objectPath = GetGroupValue(match, "path");
			// && binds tighter than ||, so the last clause rejects only paths that lack "=" and
			// are not RootDSE.
			if (!match.Success || match.Groups["server"].Success || !objectPath.Contains("=") && !objectPath.EqualsIgnoreCase("RootDSE"))
			{
				resolvedPath = string.Empty;
				return false;
			}

			resolvedPath = GetGroupValue(match, "schema") + DcName + "/" + objectPath;
			return true;
		}

		private static string GetGroupValue(Match match, string groupName)
		{
			var group = match.Groups[groupName];
			return group.Success ? group.Value : string.Empty;
		}

		public string DcName { get; protected set; }

	}
}
