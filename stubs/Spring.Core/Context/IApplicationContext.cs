// Stand-in for Spring.NET's Spring.Context.IApplicationContext (Spring.Core): named objects of a context.
using System;

namespace Spring.Context
{
	public interface IApplicationContext : IDisposable
	{
		/// <summary>Whether this context or its parent defines the object.</summary>
		bool ContainsObject(string name);

		object GetObject(string name);
	}
}
