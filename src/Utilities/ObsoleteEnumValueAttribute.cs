using System;

namespace Enterprise.Common.Utilities
{
    /// <summary>
    /// Valid to use on enumeration fields only.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ObsoleteEnumValueAttribute : Attribute
    {
    }
}
