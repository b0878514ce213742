namespace Enterprise.Common.Ksn
{
    /// <summary>
    /// Remembers whether the product was used from SCOM and from Kaspersky Security Center since the last report.
    /// </summary>
    public interface IIntegrationWithExternalServicesHistoryProvider
    {
        /// <returns>Whether SCOM was used since the last call; the flag is cleared.</returns>
        bool GetAndResetIsScomUsedFlag();

        /// <returns>The KSC usage flags gathered since the last call; they are cleared.</returns>
        int GetAndResetKscUsageHistory();
    }
}
