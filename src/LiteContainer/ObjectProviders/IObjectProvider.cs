/*
 * Hands out an object on request; callers pass no arguments or identifier.
 */
namespace Enterprise.Common.LiteContainer.ObjectProviders
{
	public interface IObjectProvider
	{
		object GetObject();
	}
}
