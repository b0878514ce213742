namespace Enterprise.Common.Ksn
{
    /// <summary>
    /// Reactive events published about the KSN statistics reports.
    /// </summary>
    public enum ZufLightStatisticsEvents
    {
        CrashStatisticsSent,
        HangStatisticsSent,
        LongShutdownStatisticsSent,
        LongStartStatisticsSent,
        MemoryUsageLimitExceededStatisticsSent,
        ProductSettingsStatisticsSent,
        SqlCacheModeStatisticsSent,
        SqlIdleModStatisticsSent,
        VsapiInfoStatisticsSent,
        StatisticsWasAllowedByConfiguration
    }
}
