namespace Enterprise.Eka.Interfaces.ZufLight
{
    /// <summary>
    /// Kind of the failure (or product state) that a statistics report tells about.
    /// </summary>
    public enum FailureKind
    {
        FK_CRASH = 0,
        FK_HANG,
        FK_LONG_SHUTDOWN,
        FK_LONG_START,
        FK_MEMORYRES_LIMIT_EXCEEDED,
        FK_ProductSettings,
        FK_SQLCacheMode,
        FK_SQLIdleMode,
        FK_VSAPI_INFO
    }
}
