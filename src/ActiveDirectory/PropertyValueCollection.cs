/*
 * Adapts a System.DirectoryServices value collection to IPropertyValueCollection, wrapping raw
 * values in new AdPropertyValue objects on every read.
 */
using System.Linq;

namespace Enterprise.Common.ActiveDirectory
{
	public sealed class PropertyValueCollection : IPropertyValueCollection
	{
		private readonly System.DirectoryServices.PropertyValueCollection _wrapped;

		public PropertyValueCollection(System.DirectoryServices.PropertyValueCollection wrapped)
		{
			_wrapped = wrapped;
		}

		public AdPropertyValue Value
		{
			// An empty collection gives null, which GetMandatoryPropertyValue turns into a
			// property-not-found COMException.
			get { return _wrapped.Count == 0 ? null : new AdPropertyValue(_wrapped[0]); }
		}

		public AdPropertyValue[] Values
		{
			get { return _wrapped.Cast<object>().Select(value => new AdPropertyValue(value)).ToArray(); }
		}
	}
}
