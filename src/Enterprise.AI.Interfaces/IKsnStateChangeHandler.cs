namespace Enterprise.AI.Interfaces
{
    /// <summary>
    /// Told by the KSN client when its state changes.
    /// </summary>
    public interface IKsnStateChangeHandler
    {
        void KsnStateChanged(bool isInLimitedState);

        void KsnSegmentChanged(string oldSegmentName, string newSegmentName, bool isNeedToNotifyUser);
    }
}
