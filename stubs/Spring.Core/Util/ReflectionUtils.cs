// Stand-in for Spring.NET's Spring.Util.ReflectionUtils (Spring.Core): only GetInterfaces.
using System;
using System.Linq;

namespace Spring.Util
{
	public static class ReflectionUtils
	{
		/// <summary>The interfaces of <paramref name="type"/>; an interface type comes first, then the interfaces it extends.</summary>
		public static Type[] GetInterfaces(Type type)
		{
			return type.IsInterface
				? new[] { type }.Concat(type.GetInterfaces()).ToArray()
				: type.GetInterfaces();
		}
	}
}
