using System.Collections.Generic;
using System.ServiceModel.Description;

namespace Enterprise.Common.ServiceInfrastructure
{
	public static class KeyedByTypeCollectionExtensions
	{
		/// <summary>
		/// The behaviour of type <typeparamref name="T"/>; when there is none, a new one is added.
		/// </summary>
		public static T GetOrCreate<T>(this KeyedByTypeCollection<IServiceBehavior> behaviors)
			where T : IServiceBehavior, new()
		{
			var result = behaviors.Find<T>();
			if (result == null)
			{
				result = new T();
				behaviors.Add(result);
			}

			return result;
		}
	}
}
