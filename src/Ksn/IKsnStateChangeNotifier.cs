namespace Enterprise.Common.Ksn
{
    /// <summary>
    /// Tells the product (and the user, when asked) about KSN state changes of a component.
    /// </summary>
    public interface IKsnStateChangeNotifier
    {
        void KsnLimitedStateChanged(string component, bool isInLimitedState);

        void KsnSegmentStateChanged(string component, string oldSegmentName, string newSegmentName, bool needToNotifyUser);
    }
}
