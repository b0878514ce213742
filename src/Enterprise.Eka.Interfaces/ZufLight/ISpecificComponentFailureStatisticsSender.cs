namespace Enterprise.Eka.Interfaces.ZufLight
{
    /// <summary>
    /// Sends the failure statistics of one component.
    /// </summary>
    public interface ISpecificComponentFailureStatisticsSender
    {
        void SendStatistics(FailureKind failureKind, string additionalInfo = "");
    }
}
