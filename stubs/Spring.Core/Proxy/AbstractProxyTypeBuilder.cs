// Stand-in for Spring.NET's Spring.Proxy.AbstractProxyTypeBuilder (Spring.Core): builds proxy types with Reflection.Emit
// in one dynamic assembly; each interface method is emitted by a TargetProxyMethodBuilder.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;

namespace Spring.Proxy
{
	public abstract class AbstractProxyTypeBuilder : IProxyTypeGenerator
	{
		private static readonly ModuleBuilder Module = AssemblyBuilder
			.DefineDynamicAssembly(new AssemblyName("Spring.Proxy.Dynamic"), AssemblyBuilderAccess.Run)
			.DefineDynamicModule("Spring.Proxy.Dynamic");

		private static int _typeCounter;

		public string Name { get; set; }

		public Type TargetType { get; set; }

		public Type BaseType { get; set; } = typeof(object);

		public abstract Type BuildProxyType();

		public virtual void PushTarget(ILGenerator il)
		{
			il.Emit(OpCodes.Ldarg_0);
		}

		protected virtual TypeBuilder CreateTypeBuilder(string name, Type baseType)
		{
			var uniqueName = "Spring.Proxy.Dynamic." + name + "_" + Interlocked.Increment(ref _typeCounter);
			lock (Module)
			{
				return Module.DefineType(uniqueName, TypeAttributes.Public | TypeAttributes.Class | TypeAttributes.Sealed, baseType);
			}
		}

		/// <summary>
		/// Makes the type implement <paramref name="intf"/>: every method of the interface (property and event accessors
		/// included) is built by <paramref name="proxyMethodBuilder"/>.
		/// </summary>
		protected virtual void ImplementInterface(TypeBuilder typeBuilder, TargetProxyMethodBuilder proxyMethodBuilder, Type intf, Type targetType)
		{
			typeBuilder.AddInterfaceImplementation(intf);
			var targetMethods = targetType != null && intf.IsAssignableFrom(targetType)
				? targetType.GetInterfaceMap(intf).TargetMethods
				: null;
			var interfaceMethods = intf.GetMethods();
			for (var i = 0; i < interfaceMethods.Length; i++)
			{
				var targetMethod = targetMethods?.First(m => m != null && Matches(m, interfaceMethods[i]));
				proxyMethodBuilder.BuildProxyMethod(interfaceMethods[i], targetMethod);
			}
		}

		private static bool Matches(MethodInfo method, MethodInfo interfaceMethod)
		{
			return method.ReturnType == interfaceMethod.ReturnType
				&& method.GetParameters().Select(p => p.ParameterType).SequenceEqual(interfaceMethod.GetParameters().Select(p => p.ParameterType));
		}
	}
}
