/*
 * Wraps System.DirectoryServices.PropertyCollection behind IPropertyCollection, so code can reach
 * directory properties through an interface.
 */
using System.DirectoryServices;

namespace Enterprise.Common.ActiveDirectory
{
	public sealed class PropertyCollection : IPropertyCollection
    {
    	private readonly System.DirectoryServices.PropertyCollection _wrapped;
		
		public PropertyCollection(System.DirectoryServices.PropertyCollection wrapped)
        {
            _wrapped = wrapped;
        }

        public IPropertyValueCollection this[string propertyName]
        {
            // Each lookup returns a fresh wrapper around the library's value collection, and
            // nothing is cached between calls.
            get { return new PropertyValueCollection(_wrapped[propertyName]); }
        }

		public bool Contains(string propertyName)
		{
			return _wrapped.Contains(propertyName);
		}
    }
}
