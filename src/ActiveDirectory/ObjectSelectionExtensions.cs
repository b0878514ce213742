/*
 * Turns an ObjectSelection's attributes into AdPropertyValue objects keyed by attribute name.
 * Attributes whose value is null are dropped, so callers see only filled ones.
 */
using System.Collections.Generic;
using System.DirectoryServices.ActiveDirectory;
using System.Linq;
using Enterprise.Common.Interop.Interfaces;

namespace Enterprise.Common.ActiveDirectory
{
	public static class ObjectSelectionExtensions
	{
		public static IDictionary<string, AdPropertyValue> GetAdAttributes(this ObjectSelection selection)
		{
			return selection.Attributes
				.Where(pair => pair.Value != null)
				.ToDictionary(keyValue => keyValue.Key, keyValue => new AdPropertyValue(keyValue.Value));
		}
	}
}
