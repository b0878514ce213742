namespace Enterprise.Common.Aop
{
	/// <summary>
	/// The intercepted call: invoking it runs the original method on the given target.
	/// </summary>
	public interface IMethodInvocation
	{
		object Invoke(object target, object[] parameters);
	}
}
