/*
 * Attribute placed on an enum to name the localizer class that EnumLocalizationMapProvider
 * instantiates for it; it can only be applied to enums.
 */
using System;

namespace Enterprise.Common.Localizing
{
    [AttributeUsage(AttributeTargets.Enum)]
    public sealed class EnumLocalizerTypeAttribute: Attribute
    {
        public EnumLocalizerTypeAttribute(Type localizerType)
        {
            LocalizerType = localizerType;
        }

        public Type LocalizerType { get; private set; }
    }
}
