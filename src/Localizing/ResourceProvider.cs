namespace Enterprise.Common.Localizing
{
    /// <summary>
    /// Holds the resource provider of the process, set up once at start (see <see cref="ResourceProviderApplier"/>).
    /// </summary>
    public static class ResourceProvider
    {
        /// <summary>
        /// Null until assigned; the setter does no checks and no synchronization.
        /// </summary>
        public static IResourceProvider Default { get; set; }
    }
}
