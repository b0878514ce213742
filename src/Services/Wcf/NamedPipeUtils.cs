/*
 * Helpers for the local named pipes that WCF uses. The pipe name for a service URI is taken from
 * System.ServiceModel's internal PipeConnectionInitiator.GetPipeName through reflection, and its
 * pipe prefix is then removed. The static constructor fails early if that type cannot be loaded.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Reflection;
using System.Runtime.Serialization;

namespace Enterprise.Common.Services.Wcf
{
	public static class NamedPipeUtils
	{
		const string PipePrefix = @"\\.\pipe\";
		const string PipeLocalPrefix = @"\\.\pipe\Local\";
		const string ServiceModelAssemblyName = "System.ServiceModel, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";

		private static readonly Type PipeConnectionInitiatorType;

		static NamedPipeUtils()
		{
			PipeConnectionInitiatorType = Type.GetType("System.ServiceModel.Channels.PipeConnectionInitiator, " + ServiceModelAssemblyName);
			Guard.CheckTrue(PipeConnectionInitiatorType != null, "Can not find type PipeConnectionInitiatorType or assembly " + ServiceModelAssemblyName);
		}

		public static NamedPipeServerStream OpenNamedPipeServerStream(Uri pipeAddress)
		{
			// Requests ChangePermissions rights so callers can rewrite the pipe's ACL. The null
			// security argument leaves the existing ACL as it is.
			return new NamedPipeServerStream(
				ResolveServiceUrlToPipeName(pipeAddress),
				PipeDirection.InOut,
				NamedPipeServerStream.MaxAllowedServerInstances,
				PipeTransmissionMode.Byte,
				PipeOptions.None,
				0,
				0,
				null,
				HandleInheritability.None,
				PipeAccessRights.ChangePermissions);
		}

		public static NamedPipeClientStream OpenNamedPipeClientStream(string pipeName)
		{
			// "." means the pipe is on the local machine.
			return new NamedPipeClientStream(".", pipeName, PipeDirection.InOut, PipeOptions.None);
		}

		public static string ResolveServiceUrlToPipeName(Uri serviceUrl)
		{
			var pipeName = (string)PipeConnectionInitiatorType
				.GetMethod("GetPipeName", BindingFlags.NonPublic | BindingFlags.Static)
				.Invoke(null, new object[] { serviceUrl, null });
			return FilterPipePrefixes(pipeName);
		}

		private static string FilterPipePrefixes(string pipeName)
		{
			// The longer Local prefix must be checked first. For example, \\.\pipe\Local\abc
			// becomes abc, but checking the plain prefix first would give Local\abc.
			if (pipeName.StartsWith(PipeLocalPrefix))
			{
				return pipeName.Replace(PipeLocalPrefix, string.Empty);
			}

			if (pipeName.StartsWith(PipePrefix))
			{
				return pipeName.Replace(PipePrefix, string.Empty);
			}

			throw new InvalidDataContractException("Pipe name should contains one of pipe prefixes: \\\\.\\pipe\\ or \\\\.\\pipe\\Local\\");
		}
	}
}
