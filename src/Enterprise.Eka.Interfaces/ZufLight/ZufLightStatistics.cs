using System;

namespace Enterprise.Eka.Interfaces.ZufLight
{
    /// <summary>
    /// One statistics report sent to KSN.
    /// </summary>
    [Serializable]
    public sealed class ZufLightStatistics
    {
        public FailureKind FailureKind { get; set; }
    }
}
