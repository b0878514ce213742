/*
 * Implements ISpecificComponentFailureStatisticsSender with an empty method, so failure statistics
 * passed to it are discarded.
 */
using Enterprise.Eka.Interfaces.ZufLight;

namespace Enterprise.Common.Ksn
{
    public sealed class NullSpecificComponentFailureStatisticsSender : ISpecificComponentFailureStatisticsSender
    {
        public void SendStatistics(FailureKind failureKind, string additionalInfo = "")
        {
        }
    }
}
