using System;

namespace Enterprise.Common.ActiveDirectory
{
	/// <summary>
	/// An object of the directory with its attributes.
	/// </summary>
	public interface IDirectoryEntry : IDisposable
	{
		IPropertyCollection Properties { get; }
	}
}
