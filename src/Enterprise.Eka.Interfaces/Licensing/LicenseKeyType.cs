namespace Enterprise.Eka.Interfaces.Licensing
{
    /// <summary>
    /// Kind of a license key.
    /// </summary>
    public enum LicenseKeyType
    {
        KT_ABSENT = 0,
        KT_BETA,
        KT_COMMERCIAL,
        KT_OEM,
        KT_SUBSCRIPTION,
        KT_SUBSCRIPTIONPROTECTION,
        KT_TEST,
        KT_TRIAL,
        KT_USB
    }
}
