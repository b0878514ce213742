// Stand-in for Spring.NET's Spring.Proxy.TargetProxyMethodBuilder (Spring.Core): emits a proxy method that calls
// the same method on the target pushed by the IProxyTypeGenerator and returns its result.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace Spring.Proxy
{
	public class TargetProxyMethodBuilder
	{
		private readonly TypeBuilder _typeBuilder;
		private readonly IProxyTypeGenerator _proxyGenerator;
		private readonly bool _explicitImplementation;
		private readonly HashSet<string> _definedSignatures = new HashSet<string>();

		public TargetProxyMethodBuilder(TypeBuilder typeBuilder, IProxyTypeGenerator proxyGenerator, bool explicitImplementation)
		{
			_typeBuilder = typeBuilder;
			_proxyGenerator = proxyGenerator;
			_explicitImplementation = explicitImplementation;
		}

		/// <summary>Defines the method implementing <paramref name="interfaceMethod"/>.</summary>
		public virtual MethodBuilder BuildProxyMethod(MethodInfo interfaceMethod, MethodInfo targetMethod)
		{
			var parameterTypes = interfaceMethod.GetParameters().Select(p => p.ParameterType).ToArray();
			var signature = interfaceMethod.Name + "(" + string.Join(",", parameterTypes.Select(t => t.FullName)) + ")";
			// a second method of the same name and parameters (from another interface) must be an explicit implementation
			var isExplicit = _explicitImplementation || !_definedSignatures.Add(signature);
			var name = isExplicit ? interfaceMethod.DeclaringType.FullName + "." + interfaceMethod.Name : interfaceMethod.Name;
			var attributes = MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.NewSlot | MethodAttributes.HideBySig
				| (isExplicit ? MethodAttributes.Private : MethodAttributes.Public);

			var methodBuilder = _typeBuilder.DefineMethod(name, attributes, interfaceMethod.ReturnType, parameterTypes);
			var il = methodBuilder.GetILGenerator();
			GenerateMethod(il, interfaceMethod, targetMethod);
			il.Emit(OpCodes.Ret);
			_typeBuilder.DefineMethodOverride(methodBuilder, interfaceMethod);
			return methodBuilder;
		}

		protected virtual void GenerateMethod(ILGenerator il, MethodInfo interfaceMethod, MethodInfo targetMethod)
		{
			LocalBuilder returnValue = null;
			if (interfaceMethod.ReturnType != typeof(void))
			{
				returnValue = il.DeclareLocal(interfaceMethod.ReturnType);
			}

			CallDirectTargetMethod(il, interfaceMethod);

			if (returnValue != null)
			{
				il.Emit(OpCodes.Stloc, returnValue);
				ProcessReturnValue(il, returnValue);
				il.Emit(OpCodes.Ldloc, returnValue);
			}
		}

		/// <summary>Emits the call of the method on the target; leaves its result, if any, on the stack.</summary>
		protected virtual void CallDirectTargetMethod(ILGenerator il, MethodInfo interfaceMethod)
		{
			PushTarget(il);
			var parameters = interfaceMethod.GetParameters();
			for (var i = 0; i < parameters.Length; i++)
			{
				il.Emit(OpCodes.Ldarg, (short)(i + 1));
			}

			il.EmitCall(OpCodes.Callvirt, interfaceMethod, null);
		}

		/// <summary>Lets a derived builder work on the stored return value before it is returned.</summary>
		protected virtual void ProcessReturnValue(ILGenerator il, LocalBuilder returnValue)
		{
		}

		protected void PushTarget(ILGenerator il)
		{
			_proxyGenerator.PushTarget(il);
		}
	}
}
