namespace Enterprise.Eka.Interfaces.ZufLight
{
    /// <summary>
    /// Sends statistics reports to KSN.
    /// </summary>
    public interface IZufLightStatisticsSender
    {
        /// <returns><c>true</c> when the report was sent (the configuration allows it).</returns>
        bool TrySend(ZufLightStatistics statistics);
    }
}
