namespace Enterprise.Eka.Interfaces.Licensing
{
    /// <summary>
    /// Gives the current licensing status of the product.
    /// </summary>
    public interface ILicensingStatusProvider
    {
        LicensingStatusInfo2 GetLicensingStatusInfo();
    }
}
