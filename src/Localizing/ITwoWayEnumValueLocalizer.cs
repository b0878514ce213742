namespace Enterprise.Common.Localizing
{
    /// <summary>
    /// Turns a value of the enumeration <typeparamref name="T"/> into its localized name and back.
    /// </summary>
    public interface ITwoWayEnumValueLocalizer<T> where T : struct
    {
        string GetLocalizedString(T enumerationValue);

        /// <summary>
        /// Expected to invert GetLocalizedString for every value of T.
        /// </summary>
        T GetEnumValueFromLocalizedString(string localizedString);
    }
}
