/*
 * Builds a named-pipe transport binding element that limits its pipe to the account running the
 * service. It copies an existing element and records the current user's SID. When a listener is
 * built, it sets the listener's AllowedUsers to that SID alone. Once the listener opens, it
 * reopens the same pipe and rewrites its ACL so only that SID keeps an Allow rule.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ServiceModel.Channels;
using Enterprise.Common.Compatibility;
using Enterprise.Common.Helpers;
using JetBrains.Annotations;

namespace Enterprise.Common.Services.Wcf
{
	public sealed class AclSecuredNamedPipeTransportBindingElement : NamedPipeTransportBindingElement
	{
		public AclSecuredNamedPipeTransportBindingElement([NotNull] NamedPipeTransportBindingElement elementToBeCloned, [NotNull] Uri pipeUri)
			: base(elementToBeCloned)
		{
			_pipeUri = pipeUri;
			// This SID is the one account left with access, both in AllowedUsers and in the
			// rewritten ACL.
			_serviceOwner = WindowsIdentity.GetCurrent().User;
			Guard.CheckTrue(_serviceOwner != null, "Current user should not be null.");
		}

		public override BindingElement Clone()
		{
			// Clone passes itself as the element to copy, so the copy keeps the same pipe address.
			return new AclSecuredNamedPipeTransportBindingElement(this, _pipeUri);
		}

		public override IChannelListener<TChannel> BuildChannelListener<TChannel>([NotNull] BindingContext context)
		{
			var result = base.BuildChannelListener<TChannel>(context);
			result.SetPropertyByName("AllowedUsers", new List<SecurityIdentifier> { _serviceOwner });
			// The ACL can only be changed after the listener opens, because until then the pipe
			// does not exist.
			result.Opened += Weak.EventHandler((_, __) => TrySetAccessOnlyForServiceOwner());
			return result;
		}

		private void TrySetAccessOnlyForServiceOwner()
		{
			SetAccessOnlyForServiceOwner();
		}

		private void SetAccessOnlyForServiceOwner()
		{
			// The stream is opened with ChangePermissions rights, which SetAccessControl requires.
			using (var namedPipeServerStream = NamedPipeUtils.OpenNamedPipeServerStream(_pipeUri))
			{
				var pipeSecurity = namedPipeServerStream.GetAccessControl();
				// Both explicit and inherited Allow rules are read; Deny rules are left as they
				// are. For example, the owner's ReadWrite becomes ReadWrite|CreateNewInstance,
				// while a rule for Everyone maps to 0 and is removed.
				foreach (var pipeAccessRule in pipeSecurity.GetAccessRules(true, true, typeof(SecurityIdentifier)).Cast<PipeAccessRule>().Where(pipeAccessRule => pipeAccessRule.AccessControlType == AccessControlType.Allow))
				{
					ModifyAllowPipeAccessPermission(pipeSecurity, pipeAccessRule, oldPermissions => _serviceOwner.Equals(pipeAccessRule.IdentityReference) ? (oldPermissions | PipeAccessRights.CreateNewInstance) : 0);
				}

				namedPipeServerStream.SetAccessControl(pipeSecurity);
			}
		}

		private static void ModifyAllowPipeAccessPermission(PipeSecurity security, PipeAccessRule accessRule, Func<PipeAccessRights, PipeAccessRights> modify)
		{
			// an account left with no rights loses its rule: a rule of no rights can't be made
			var newRights = modify(accessRule.PipeAccessRights);
			// Only the exact rule being processed is removed. SetAccessRule then writes the
			// identity's Allow rule with the new rights.
			security.RemoveAccessRuleSpecific(accessRule);
			if (newRights != 0)
			{
				security.SetAccessRule(new PipeAccessRule(accessRule.IdentityReference, newRights, AccessControlType.Allow));
			}
		}

		private readonly Uri _pipeUri;
		private readonly SecurityIdentifier _serviceOwner;
	}
}
