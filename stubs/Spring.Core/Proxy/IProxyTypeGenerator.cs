// Stand-in for Spring.NET's Spring.Proxy.IProxyTypeGenerator (Spring.Core): emits the code that loads the proxy's target.
using System.Reflection.Emit;

namespace Spring.Proxy
{
	public interface IProxyTypeGenerator
	{
		/// <summary>Emits code that pushes the target object onto the evaluation stack.</summary>
		void PushTarget(ILGenerator il);
	}
}
