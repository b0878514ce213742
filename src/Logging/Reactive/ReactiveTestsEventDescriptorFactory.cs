namespace Enterprise.Common.Logging.Reactive
{
    public static class ReactiveTestsEventDescriptorFactory
    {
        /// <summary>
        /// Attribute of an event naming the execution context it was raised in.
        /// </summary>
        public const string ExecutionContextAttributeName = "EXCT";

        /// <param name="event">the event; its text is the event name unless <paramref name="eventName"/> is given</param>
        /// <param name="componentName">the component raising the event</param>
        /// <param name="executionContext">when given, the execution context the event is raised in</param>
        /// <param name="eventName">the event name</param>
        public static ReactiveTestsEventDescriptor Create(object @event, string componentName, string executionContext, string eventName = null)
        {
            // Without eventName, @event must not be null; its ToString gives the name, e.g. an
            // enum value's name.
            var descriptor = new ReactiveTestsEventDescriptor(componentName, eventName ?? @event.ToString());
            // Only null skips the attribute; an empty context is still added.
            if (executionContext != null)
            {
                descriptor.Attributes.Add(new ReactiveTestsEventAttribute(ExecutionContextAttributeName, executionContext));
            }

            return descriptor;
        }
    }
}
