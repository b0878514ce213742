/*
 * Base for providers that hold a creation delegate fixed at construction, leaving to GetObject
 * when to call it.
 */
using System;

namespace Enterprise.Common.LiteContainer.ObjectProviders
{
	public abstract class ObjectProviderBase : IObjectProvider
	{
		protected ObjectProviderBase(Func<object> createObject)
		{
			CreateObject = createObject;
		}

		protected Func<object> CreateObject
		{
			get;
			private set;
		}

		public abstract object GetObject();
	}
}
