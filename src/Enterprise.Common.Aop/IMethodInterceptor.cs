using System.Reflection;

namespace Enterprise.Common.Aop
{
	/// <summary>
	/// Intercepts a call of a method on a wrapped object; decides itself whether and how the call goes on.
	/// </summary>
	public interface IMethodInterceptor
	{
		object Invoke(MethodInfo methodInfo, object[] parameters, IMethodInvocation invocation);
	}
}
