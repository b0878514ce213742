using Spring.Context;
using Spring.Context.Support;

namespace Enterprise.Common.Spring
{
	public static class ParametrizedContextFactory
	{
		/// <summary>
		/// A Spring context read from <paramref name="configurationLocation"/> whose objects can also use the object
		/// <paramref name="parameterValue"/>, known to it as <paramref name="parameterName"/>.
		/// </summary>
		public static IApplicationContext CreateApplicationContext(string contextName, string configurationLocation, string parameterName, object parameterValue)
		{
			var parametersContext = new StaticApplicationContext();
			parametersContext.ObjectFactory.RegisterSingleton(parameterName, parameterValue);
			return new XmlApplicationContext(contextName, true, parametersContext, configurationLocation);
		}
	}
}
