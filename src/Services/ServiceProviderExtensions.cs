/*
 * Typed form of IServiceProvider.GetService: looks up typeof(T) and casts the result.
 */
using System;

namespace Enterprise.Common.Services
{
	public static class ServiceProviderExtensions
	{
		public static T GetService<T>(this IServiceProvider serviceProvider)
		{
			return (T)serviceProvider.GetService(typeof(T));
		}
	}
}
