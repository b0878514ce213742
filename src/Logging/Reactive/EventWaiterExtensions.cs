/*
 * Convenience wait calls for IEventWaiter: each overload builds descriptors through
 * ReactiveTestsEventDescriptorFactory from the event, component name, optional event name and
 * execution context, and WaitEventCore waits for the first match. Guard.CheckTrue is called on the
 * wait result and on the received severity; when both hold, the received event's Parameter is
 * returned.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common.Collections;

#endregion

namespace Enterprise.Common.Logging.Reactive
{

    public static class EventWaiterExtensions
    {
        #region Implementation of IEventWaiter

        public static object WaitAnyEvent(this IEventWaiter eventWaiter, IEnumerable<EventToWait> events, TimeSpan timeout, bool ignoreErrors = false, string executionContext = null)
        {
            // Any one of the listed events satisfies the wait, and all of them share the same
            // execution context.
            return WaitEventCore(eventWaiter, events.Select(it => ReactiveTestsEventDescriptorFactory.Create(it.Event, it.ComponentName, executionContext)), timeout, ignoreErrors);
        }

        public static object WaitEvent<TEventType>(this IEventWaiter eventWaiter, TEventType eventType, TimeSpan timeout, string componentName = null, bool ignoreErrors = false, string executionContext = null)
        {
            return WaitEventCore(eventWaiter, ReactiveTestsEventDescriptorFactory.Create(eventType, componentName, executionContext).Yield(), timeout, ignoreErrors);
        }

        public static object WaitEvent<TEventType>(this IEventWaiter eventWaiter, TEventType eventType, string eventName, string componentName, TimeSpan timeout, bool ignoreErrors = false, string executionContext = null)
        {
            return WaitEventCore(eventWaiter, ReactiveTestsEventDescriptorFactory.Create(eventType, componentName, executionContext, eventName).Yield(), timeout, ignoreErrors);
        }

        private static object WaitEventCore(IEventWaiter eventWaiter, IEnumerable<ReactiveTestsEventDescriptor> eventDescriptors, TimeSpan timeout, bool ignoreErrors = false)
        {
            // Materialized once so the same descriptors are both waited on and listed in the
            // timeout message.
            var descriptorsArray = eventDescriptors.ToArray();
            Guard.CheckTrue(eventWaiter.WaitEvent(new EventWaitingParameters(descriptorsArray, timeout, ignoreErrors), out var receivedEvent), "Event waiting timeout: " + descriptorsArray.JoinToString(","));
            // This check runs even when ignoreErrors is true; that flag only travels to the waiter
            // inside EventWaitingParameters.
            Guard.CheckTrue(receivedEvent.EventSeverity != EventSeverity.Error, "Error received: " + receivedEvent);
            return receivedEvent.Parameter;
        }
        #endregion
    }
}
