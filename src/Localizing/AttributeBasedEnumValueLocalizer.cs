/*
 * Localizes values of an enum whose localizer class is named by an attribute on the enum. The
 * constructor builds the value-to-text map once, and every lookup in either direction is passed to
 * a dictionary-based localizer holding that map.
 */
using System;

namespace Enterprise.Common.Localizing
{
	[Serializable]
	public sealed class AttributeBasedEnumValueLocalizer<TEnum> : ITwoWayEnumValueLocalizer<TEnum> where TEnum : struct
	{
		private readonly DictionaryBasedEnumValueLocalizer<TEnum> _twoWayEnumValueLocalizer;

        public AttributeBasedEnumValueLocalizer(IResourceProvider resourceProvider)
        {
            _twoWayEnumValueLocalizer = new DictionaryBasedEnumValueLocalizer<TEnum>(EnumLocalizationMapProvider.GetLocalizationMap<TEnum>(resourceProvider));
        }

	    public string GetLocalizedString(TEnum enumerationValue)
        {
            return _twoWayEnumValueLocalizer.GetLocalizedString(enumerationValue);
        }

		public TEnum GetEnumValueFromLocalizedString(string localizedString)
		{
			return _twoWayEnumValueLocalizer.GetEnumValueFromLocalizedString(localizedString);
		}

		/// <summary>
		/// Builds a whole new localizer, and with it a new map, on each call, so keep an instance
		/// when converting many values.
		/// </summary>
		public static string GetLocalizedValue(TEnum enumerationValue, IResourceProvider resourceProvider)
		{
			return new AttributeBasedEnumValueLocalizer<TEnum>(resourceProvider).GetLocalizedString(enumerationValue);
		}

		public static TEnum GetValueFromLocalizedString(string localizedString, IResourceProvider resourceProvider)
		{
			return new AttributeBasedEnumValueLocalizer<TEnum>(resourceProvider).GetEnumValueFromLocalizedString(localizedString);
		}
	}
}
