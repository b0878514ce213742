using System.Collections.Generic;

namespace Enterprise.Common.Localizing
{
    /// <summary>
    /// Gives the localized names of the values of the enumeration <typeparamref name="T"/>.
    /// </summary>
    public interface IEnumLocalizer<T> : IEnumLocalizer
    {
        /// <summary>
        /// Keyed by typed values of T; names come from the given provider.
        /// </summary>
        IDictionary<T, string> GetLocalizedValuesDictionary(IResourceProvider resourceProvider);
    }
}
