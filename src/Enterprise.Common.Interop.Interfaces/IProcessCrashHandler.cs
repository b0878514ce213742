namespace Enterprise.Common.Interop.Interfaces
{
    /// <summary>
    /// Told when a watched process has crashed.
    /// </summary>
    public interface IProcessCrashHandler
    {
        void OnProcessCrashed(uint exceptionCode);
    }
}
