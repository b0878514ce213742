using Enterprise.Common.LiteContainer;

namespace Enterprise.Common.Spring
{
	/// <summary>
	/// Hands the objects of a LiteContainer to a Spring context (as a factory object whose GetObject is called by name).
	/// </summary>
	public sealed class SpringObjectProvider
	{
		private readonly ILiteContainer _container;

		public SpringObjectProvider(ILiteContainer container)
		{
			_container = container;
		}

		public object GetObject(string objectIdentifier)
		{
			return _container.GetObjectProvider(objectIdentifier).GetObject();
		}
	}
}
