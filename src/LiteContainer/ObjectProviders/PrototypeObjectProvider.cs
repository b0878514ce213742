/*
 * Calls the creation delegate on every GetObject, returning a new object each time and keeping
 * none.
 */
using System;

namespace Enterprise.Common.LiteContainer.ObjectProviders
{
	public sealed class PrototypeObjectProvider : ObjectProviderBase
	{
		public PrototypeObjectProvider(Func<object> createObject) : base(createObject)
		{
		}

		public override object GetObject()
		{
			return CreateObject();
		}
	}
}
