/*
 * Event riser decorator that tags each event with an Environment attribute when
 * ReactiveTestsIntegrationHelper reports a non-blank environment name, then forwards it to the
 * wrapped riser.
 */
#region Using Directives

using Enterprise.Common.Remoting.Helpers;

#endregion

namespace Enterprise.Common.Logging.Reactive
{
    public class EnvironmentAwareEventRiserDecorator : IEventRiser
    {
        #region Constructor

        public EnvironmentAwareEventRiserDecorator(IEventRiser eventRiser)
        {
            _eventRiser = eventRiser;
        }

        #endregion

        #region Implementation of IEventRiser

        public void RiseEvent(ReactiveTestsEvent eventToRise)
        {
            var environmentName = ReactiveTestsIntegrationHelper.GetEnvironmentName();
            if (!environmentName.IsNullOrWhiteSpace())
            {
                // The attribute is added to the caller's own event descriptor, so the change stays
                // visible to the caller after the call.
                eventToRise.EventDescriptor.Attributes.Add(new ReactiveTestsEventAttribute("Environment", environmentName));
            }

            _eventRiser.RiseEvent(eventToRise);
        }

        #endregion

        #region Data

        private readonly IEventRiser _eventRiser;

        #endregion
    }
}
