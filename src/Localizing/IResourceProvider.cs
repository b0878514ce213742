namespace Enterprise.Common.Localizing
{
    /// <summary>
    /// A source of named resources; factories create one per culture.
    /// </summary>
    public interface IResourceProvider
    {
        /// <summary>
        /// The resource of that name (a string, an icon…), or null when there is none.
        /// </summary>
        object GetResource(string resourceName);
    }
}
