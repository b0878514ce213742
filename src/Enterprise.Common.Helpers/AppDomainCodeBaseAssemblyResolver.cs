using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Enterprise.Common.Helpers
{
	/// <summary>
	/// While it lives, lets the current application domain load the assemblies that it cannot find by itself
	/// from the given folder (<c>&lt;name&gt;.dll</c> or <c>&lt;name&gt;.exe</c>).
	/// </summary>
	public sealed class AppDomainCodeBaseAssemblyResolver : IDisposable
	{
		private static readonly string[] AssemblyFileExtensions = { ".dll", ".exe" };

		private readonly string _codeBaseDirectory;

		public AppDomainCodeBaseAssemblyResolver(string codeBaseDirectory)
		{
			_codeBaseDirectory = codeBaseDirectory;
			AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
		}

		public void Dispose()
		{
			AppDomain.CurrentDomain.AssemblyResolve -= OnAssemblyResolve;
		}

		private Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
		{
			var assemblyName = new AssemblyName(args.Name).Name;
			var assemblyPath = AssemblyFileExtensions
				.Select(extension => Path.Combine(_codeBaseDirectory, assemblyName + extension))
				.FirstOrDefault(File.Exists);

			return assemblyPath == null ? null : Assembly.LoadFrom(assemblyPath);
		}
	}
}
