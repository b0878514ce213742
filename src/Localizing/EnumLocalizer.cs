/*
 * Base class for enum localizers: a subclass supplies only the typed map, and the untyped
 * interface member is derived from it.
 */
using System.Collections.Generic;
using System.Linq;

namespace Enterprise.Common.Localizing
{
    public abstract class EnumLocalizer<T> : IEnumLocalizer<T>
    {
        public abstract IDictionary<T, string> GetLocalizedValuesDictionary(IResourceProvider resourceProvider);

        IDictionary<object, string> IEnumLocalizer.GetValuesLocalizationDictionary(IResourceProvider resourceProvider)
        {
            // Copies the map into a new dictionary with boxed keys on each call.
            return GetLocalizedValuesDictionary(resourceProvider).ToDictionary(value => (object)value.Key, value => value.Value);
        }
    }
}
