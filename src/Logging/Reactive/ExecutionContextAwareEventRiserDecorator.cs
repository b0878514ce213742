/*
 * Event riser decorator that adds the current execution context to the event's descriptor under
 * the factory's execution-context attribute name before forwarding, but only when a context is
 * defined.
 */
#region Using Directives

using Enterprise.Common.Services;

#endregion

namespace Enterprise.Common.Logging.Reactive
{
    public class ExecutionContextAwareEventRiserDecorator : IEventRiser
    {
        #region Constructor

        public ExecutionContextAwareEventRiserDecorator(IEventRiser eventRiser, IExecutionContextGetter executionContextGetter)
        {
            _eventRiser = eventRiser;
            _executionContextGetter = executionContextGetter;
        }

        #endregion

        #region Implementation of IEventRiser

        public void RiseEvent(ReactiveTestsEvent eventToRise)
        {
            if (_executionContextGetter.IsCurrentExecutionContextDefined)
            {
                // The attribute goes onto the caller's descriptor in place; without a defined
                // context the event is forwarded untouched.
                eventToRise.EventDescriptor.Attributes.Add(new ReactiveTestsEventAttribute(ReactiveTestsEventDescriptorFactory.ExecutionContextAttributeName, _executionContextGetter.GetCurrentExecutionContext()));
            }

            _eventRiser.RiseEvent(eventToRise);
        }

        #endregion

        #region Data

        private readonly IExecutionContextGetter _executionContextGetter;
        private readonly IEventRiser _eventRiser;

        #endregion
    }
}
