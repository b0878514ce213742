using System.Collections.Generic;

namespace Enterprise.Common.Localizing
{
    /// <summary>
    /// Gives the localized names of the values of one enumeration type.
    /// </summary>
    public interface IEnumLocalizer
    {
        /// <summary>
        /// Non-generic form: the keys are the enumeration values typed as object.
        /// </summary>
        IDictionary<object, string> GetValuesLocalizationDictionary(IResourceProvider resourceProvider);
    }
}
