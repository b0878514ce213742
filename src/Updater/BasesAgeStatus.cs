/*
 * Three-way result of checking how current the antispam or antivirus bases are.
 */
namespace Enterprise.Common.Updater
{
    public enum BasesAgeStatus
    {
        UpToDate,
        Outdated,
        UpdateError
    }
}
