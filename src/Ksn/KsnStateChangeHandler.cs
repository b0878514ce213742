/*
 * Forwards state-change callbacks to an IKsnStateChangeNotifier. Each call is tagged with the
 * component string fixed at construction, so one notifier can tell several handlers apart.
 */
using Enterprise.AI.Interfaces;

namespace Enterprise.Common.Ksn
{
    public class KsnStateChangeHandler : IKsnStateChangeHandler
    {
        private readonly string _component;
        private readonly IKsnStateChangeNotifier _ksnStateChangeNotifier;

        public KsnStateChangeHandler(string component, IKsnStateChangeNotifier ksnStateChangeNotifier)
        {
            _component = component;
            _ksnStateChangeNotifier = ksnStateChangeNotifier;
        }

        /// <summary>
        /// Passes the flag through unchanged, together with this handler's component.
        /// </summary>
        public void KsnStateChanged(bool isInLimitedState)
        {
            _ksnStateChangeNotifier.KsnLimitedStateChanged(_component, isInLimitedState);
        }

        /// <summary>
        /// Forwards both segment names and the notify flag as given, without checking them.
        /// </summary>
        public void KsnSegmentChanged(string oldSegmentName, string newSegmentName, bool isNeedToNotifyUser)
        {
            _ksnStateChangeNotifier.KsnSegmentStateChanged(
                _component,
                oldSegmentName,
                newSegmentName,
                isNeedToNotifyUser);
        }
    }
}
