/*
 * Implements IKsnStateChangeNotifier with empty methods, so state and segment changes passed to it
 * are dropped.
 */
namespace Enterprise.Common.Ksn
{
    public class NullKsnStateChangeNotifier : IKsnStateChangeNotifier
    {
        public void KsnLimitedStateChanged(string component, bool isInLimitedState)
        {
        }

        public void KsnSegmentStateChanged(
            string component,
            string oldSegmentName,
            string newSegmentName,
            bool needToNotifyUser)
        {
        }
    }
}
