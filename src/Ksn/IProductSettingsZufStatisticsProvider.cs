namespace Enterprise.Common.Ksn
{
    /// <summary>
    /// Gives the product settings report sent to KSN (<c>FK_ProductSettings</c>).
    /// </summary>
    public interface IProductSettingsZufStatisticsProvider
    {
        string GetSettings();
    }
}
