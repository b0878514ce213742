using System.Collections.Generic;

namespace Enterprise.Common.Interop.Interfaces
{
	/// <summary>
	/// An object that the user picked in the directory object picker, with the attributes the picker fetched for it
	/// (an attribute it could not fetch has a null value).
	/// </summary>
	public sealed class ObjectSelection
	{
		public ObjectSelection(IDictionary<string, object> attributes)
		{
			Attributes = attributes;
		}

		public IDictionary<string, object> Attributes { get; }
	}
}
