/*
 * Untyped counterpart of the enum localizer for code that holds only a Type and boxed values; it
 * maps values to text in one direction.
 */
using System;
using System.Collections.Generic;

namespace Enterprise.Common.Localizing
{
    [Serializable]
    public sealed class UntypedDictionaryBasedEnumValueLocalizer
    {
        private readonly Type _enumerationType;
        private readonly IDictionary<object, string> _localizationMap;

        private UntypedDictionaryBasedEnumValueLocalizer(Type enumerationType, IDictionary<object, string> localizationMap)
        {
            _enumerationType = enumerationType;
            _localizationMap = localizationMap;
        }

        /// <summary>
        /// Uses the given localizer when there is one, otherwise the localizer named by the enum's
        /// EnumLocalizerTypeAttribute; no entry-count check is made here.
        /// </summary>
        public static UntypedDictionaryBasedEnumValueLocalizer Create(Type enumerationType, IResourceProvider resourceProvider, [NullIsOk] IEnumLocalizer enumLocalizer = null)
        {
            var localizerMap = enumLocalizer == null
                                   ? EnumLocalizationMapProvider.GetLocalizationMap(enumerationType, resourceProvider)
                                   : enumLocalizer.GetValuesLocalizationDictionary(resourceProvider);

            return new UntypedDictionaryBasedEnumValueLocalizer(enumerationType, localizerMap);
        }

        public string GetLocalizedString(object enumerationValue)
        {
            // Requires the exact enum type: a boxed int or a value of another enum throws
            // ArgumentException even when the number matches. Boxed enum keys compare by value, so
            // a fresh box still finds its entry.
            Guard.CheckTrue<ArgumentException>(enumerationValue.GetType() == _enumerationType, () => new ArgumentException("expection value of type " + _enumerationType));
            return _localizationMap[enumerationValue];
        }
    }
}
