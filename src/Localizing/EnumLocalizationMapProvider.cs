/*
 * Finds the localizer class for an enum from its EnumLocalizerTypeAttribute, creates an instance
 * and asks it for the value-to-text map, either typed or with boxed keys. Both public methods
 * share one private lookup and create a fresh localizer on each call.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Enterprise.Common.Reflection;

namespace Enterprise.Common.Localizing
{
    public static class EnumLocalizationMapProvider
    {
        public static IDictionary<TEnum, string> GetLocalizationMap<TEnum>(IResourceProvider resourceProvider)
            where TEnum : struct
        {
            return GetEnumLocalizer<IEnumLocalizer<TEnum>>(typeof(TEnum)).GetLocalizedValuesDictionary(resourceProvider);
        }

        public static IDictionary<object, string> GetLocalizationMap(Type enumerationType, IResourceProvider resourceProvider)
        {
            return GetEnumLocalizer<IEnumLocalizer>(enumerationType).GetValuesLocalizationDictionary(resourceProvider);
        }

        private static T GetEnumLocalizer<T>(ICustomAttributeProvider enumerationType)
        {
            var localizerAttribute = enumerationType.RequestSingleCustomAttribute<EnumLocalizerTypeAttribute>();

            // Activator.CreateInstance needs a public parameterless constructor on the localizer
            // type.
            var enumLocalizer = Activator.CreateInstance(localizerAttribute.LocalizerType);
            // The generic path needs IEnumLocalizer<TEnum>, while the untyped path needs only
            // IEnumLocalizer.
            Guard.CheckTrue<ArgumentException>(enumLocalizer is T, () => new ArgumentException("Localizer for " + enumerationType + " does not support IEnumLocalizer interface."));

            return (T)enumLocalizer;
        }
    }
}
