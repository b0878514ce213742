/*
 * Implements IProcessCrashHandler with an empty method, so reported exception codes are ignored.
 */
using Enterprise.Common.Interop.Interfaces;

namespace Enterprise.Common.Ksn
{
    public sealed class NullProcessCrashHandler : IProcessCrashHandler
    {
        public void OnProcessCrashed(uint exceptionCode)
        {
        }
    }
}
