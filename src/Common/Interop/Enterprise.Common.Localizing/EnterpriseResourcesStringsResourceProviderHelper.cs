namespace Enterprise.Common.Localizing
{
    /// <summary>
    /// Accessors of the string resources that the library reads; each reads the resource named after it.
    /// </summary>
    public static class EnterpriseResourcesStringsResourceProviderHelper
    {
        public static string GetString_AdObjectsList_ObjectCannotBeResolved(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetResource("AdObjectsList_ObjectCannotBeResolved") as string;
        }
    }
}
