/*
 * Creates runtime proxy types that implement every interface of a target type. Each proxy method
 * fetches a fresh target from a delegate and forwards the call to it. In a finally block it then
 * passes that target to a finalize action. Proxy types are built with Spring's proxy builder and
 * cached per target type. Instances are created through a constructor that takes the fetch
 * delegate and the finalize action.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using Enterprise.Common.Threading.SynchronizedCollections;
using JetBrains.Annotations;
using Spring.Proxy;
using Spring.Util;

namespace Enterprise.Common.Services.Wcf
{
	public static class DelegatingProxy
	{
		[NotNull]
		public static T GetProxy<T>([NotNull] Func<T> getInstance)
		{
			// The lambda converts Func<T> to Func<object>; a direct conversion would not work for
			// an unconstrained T.
			return (T)GetProxy(typeof(T), () => getInstance(), Actions.DoNothing);
		}

		[NotNull]
		public static T GetProxyWithAutoDispose<T>([NotNull] Func<T> getInstance)
			where T : IDisposable
		{
			// After every call, the target just fetched is passed to DisposeIfDisposable.
			return (T)GetProxy(typeof(T), () => getInstance(), target => target.DisposeIfDisposable());
		}

		[NotNull]
		public static object GetProxy([NotNull] Type targetType, [NotNull] Func<object> getInstance, [NotNull] Action<object> finalizeTarget)
		{
			// The type is built once per target type, and later requests reuse it from the
			// synchronized cache.
			var proxyType = ProxyTypes.GetOrCreateValue(targetType, () => new DelegatingProxyTypeBuilder(targetType).BuildProxyType());
			// The argument order must match the emitted constructor: fetch delegate first, then
			// finalize action.
			return Activator.CreateInstance(proxyType, getInstance, finalizeTarget);
		}

		private static readonly SynchronizedDictionary<Type, Type> ProxyTypes = new SynchronizedDictionary<Type, Type>();

		private class DelegatingProxyTypeBuilder : AbstractProxyTypeBuilder
		{
			public DelegatingProxyTypeBuilder(Type targetType)
			{
				Name = targetType.Name + "DelegatingProxy";
				_targetType = targetType;
			}

			public override Type BuildProxyType()
			{
				var typeBuilder = CreateTypeBuilder(Name, BaseType);
				_getTargetFieldBuilder = typeBuilder.DefineField("_getTarget", typeof(Func<object>), FieldAttributes.Private);
				var finalizeFieldBuilder = typeBuilder.DefineField("_finalize", typeof(Action<object>), FieldAttributes.Private);

				DefineConstructor(typeBuilder, finalizeFieldBuilder);
				foreach (var interfaceType in ReflectionUtils.GetInterfaces(_targetType))
				{
					var methodBuilder = new MethodBuilder(typeBuilder, this, finalizeFieldBuilder);
					ImplementInterface(typeBuilder, methodBuilder, interfaceType, TargetType);
				}
				return typeBuilder.CreateType();
			}

			/// <summary>
			/// Emits this._getTarget.Invoke() and casts the result to the target type. This runs on
			/// every forwarded call, so each call gets its own target.
			/// </summary>
			public override void PushTarget(ILGenerator il)
			{
				il.Emit(OpCodes.Ldarg_0);
				il.Emit(OpCodes.Ldfld, _getTargetFieldBuilder);
				il.EmitCall(OpCodes.Callvirt, Invoke, null);
				il.Emit(OpCodes.Castclass, _targetType);
			}

			private void DefineConstructor(TypeBuilder typeBuilder, FieldBuilder finalizeFieldBuilder)
			{
				// The constructor only stores its two arguments in _getTarget and _finalize.
				var constructorBuilder = typeBuilder.DefineConstructor(
					MethodAttributes.Public, CallingConventions.Standard, new[] { typeof(Func<object>), typeof(Action<object>) });
				var ilGenerator = constructorBuilder.GetILGenerator();
				ilGenerator.Emit(OpCodes.Ldarg_0);
				ilGenerator.Emit(OpCodes.Ldarg_1);
				ilGenerator.Emit(OpCodes.Stfld, _getTargetFieldBuilder);
				ilGenerator.Emit(OpCodes.Ldarg_0);
				ilGenerator.Emit(OpCodes.Ldarg_2);
				ilGenerator.Emit(OpCodes.Stfld, finalizeFieldBuilder);
				ilGenerator.Emit(OpCodes.Ret);
			}

			private FieldBuilder _getTargetFieldBuilder;
			private readonly Type _targetType;

			private static readonly MethodInfo Invoke = typeof(Func<object>).GetMethod("Invoke");
			private static readonly MethodInfo InvokeForAction = typeof(Action<object>).GetMethod("Invoke");

			private class MethodBuilder : TargetProxyMethodBuilder
			{
				public MethodBuilder(TypeBuilder typeBuilder, IProxyTypeGenerator proxyGenerator, FieldBuilder finalizeFieldBuilder)
					: base(typeBuilder, proxyGenerator, false)
				{
					_finalizeFieldBuilder = finalizeFieldBuilder;
				}

				/// <summary>
				/// Left empty because CallDirectTargetMethod itself pushes the saved return value
				/// after the finally block.
				/// </summary>
				protected override void ProcessReturnValue(ILGenerator il, LocalBuilder returnValue)
				{
				}

				protected override void CallDirectTargetMethod(ILGenerator il, MethodInfo interfaceMethod)
				{
					var targetLocal = il.DeclareLocal(typeof(object));
					// targetLocal starts as null, so the finally block can tell whether the fetch
					// failed before a target was obtained.
					il.Emit(OpCodes.Ldnull);
					il.Emit(OpCodes.Stloc, targetLocal);
					il.BeginExceptionBlock();

					PushTarget(il);
					il.Emit(OpCodes.Stloc, targetLocal);
					il.Emit(OpCodes.Ldloc, targetLocal);
					il.Emit(OpCodes.Castclass, interfaceMethod.DeclaringType);

					var args = interfaceMethod.GetParameters();
					for (var i = 0; i < args.Length; i++)
					{
						// Argument 0 is the proxy instance, so the interface's parameters start at
						// index 1.
						il.Emit(OpCodes.Ldarg_S, i + 1);
					}

					il.EmitCall(OpCodes.Callvirt, interfaceMethod, null);

					LocalBuilder returnValue = null;

					if (interfaceMethod.ReturnType != typeof(void))
					{
						returnValue = il.DeclareLocal(interfaceMethod.ReturnType);
						// The result is saved to a local because the evaluation stack must be
						// empty when leaving a protected block.
						il.Emit(OpCodes.Stloc, returnValue);
					}

					il.BeginFinallyBlock();
					var label = il.DefineLabel();
					il.Emit(OpCodes.Ldloc, targetLocal);
					// When no target was obtained, the finalize action is skipped.
					il.Emit(OpCodes.Brfalse, label);

					il.Emit(OpCodes.Ldarg_0);
					il.Emit(OpCodes.Ldfld, _finalizeFieldBuilder);
					il.Emit(OpCodes.Ldloc, targetLocal);
					il.EmitCall(OpCodes.Callvirt, InvokeForAction, null);
					il.MarkLabel(label);

					il.EndExceptionBlock();
					if (returnValue != null)
					{
						il.Emit(OpCodes.Ldloc, returnValue);
					}
				}

				private readonly FieldBuilder _finalizeFieldBuilder;
			}
		}
	}
}
