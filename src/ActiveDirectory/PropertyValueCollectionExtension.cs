/*
 * Reads a property's values as strings through GetString. The conversion is lazy, so values are
 * converted only when the sequence is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common.Collections;

namespace Enterprise.Common.ActiveDirectory
{
	public static class PropertyValueCollectionExtension
	{
		public static IEnumerable<string> GetStringValues(this IPropertyValueCollection propertyValueCollection)
		{
			return propertyValueCollection.Values.Select(value => value.GetString());
		}
	}
}
