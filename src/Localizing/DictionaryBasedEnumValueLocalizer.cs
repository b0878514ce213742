/*
 * Two-way mapping between the values of an enum and their localized texts, backed by a dictionary
 * the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Enterprise.Common.Localizing
{
    [Serializable]
    public class DictionaryBasedEnumValueLocalizer<T> : ITwoWayEnumValueLocalizer<T> where T : struct
    {
        private readonly IDictionary<T, string> _localizationMap;

        public DictionaryBasedEnumValueLocalizer(IDictionary<T, string> localizationMap)
        {
            // Only the entry count is checked, not which keys are present: an enum with three
            // names needs exactly three entries.
            Guard.CheckTrue(localizationMap.Count == Enum.GetNames(typeof(T)).Length, $"Enum localizer dictionary contains invalid number of items for {typeof(T).FullName} enum type");

            _localizationMap = localizationMap;
        }

        public string GetLocalizedString(T enumerationValue)
        {
            return _localizationMap[enumerationValue];
        }

        public T GetEnumValueFromLocalizedString(string localizedString)
        {
            Guard.CheckTrue<ArgumentException>(_localizationMap.Values.Contains(localizedString), () => new ArgumentException($"Localized string has no mapping to item of enum type {typeof(T)}", nameof(localizedString)));
            // Texts are compared with ordinal string equality; if two values share one text, the
            // first pair the dictionary enumerates wins.
            return _localizationMap.First(pair => pair.Value == localizedString).Key;
        }
    }
}
