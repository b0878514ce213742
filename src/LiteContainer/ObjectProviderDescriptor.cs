using System;

namespace Enterprise.Common.LiteContainer
{
	/// <summary>
	/// What a container knows of a registered object provider: the object's identifier and type.
	/// </summary>
	public sealed class ObjectProviderDescriptor
	{
		public ObjectProviderDescriptor(string identifier, Type type)
		{
			Identifier = identifier;
			Type = type;
		}

		public string Identifier { get; }

		public Type Type { get; }
	}
}
