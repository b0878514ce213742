// Stand-in for Spring.NET's Spring.Context.Support.StaticApplicationContext (Spring.Core): a context filled from code
// (ObjectFactory.RegisterSingleton); the parent of an XmlApplicationContext.
using Spring.Objects.Factory.Support;

namespace Spring.Context.Support
{
	public class StaticApplicationContext : IApplicationContext
	{
		public StaticApplicationContext() : this(null)
		{
		}

		public StaticApplicationContext(IApplicationContext parentContext)
		{
			ParentContext = parentContext;
		}

		public IApplicationContext ParentContext { get; }

		public DefaultListableObjectFactory ObjectFactory { get; } = new DefaultListableObjectFactory();

		public bool ContainsObject(string name)
		{
			return ObjectFactory.ContainsObject(name) || (ParentContext != null && ParentContext.ContainsObject(name));
		}

		public object GetObject(string name)
		{
			return ObjectFactory.ContainsObject(name) || ParentContext == null ? ObjectFactory.GetObject(name) : ParentContext.GetObject(name);
		}

		public virtual void Dispose()
		{
			ObjectFactory.Dispose();
		}
	}
}
