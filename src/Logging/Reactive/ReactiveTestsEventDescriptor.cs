using System;

namespace Enterprise.Common.Logging.Reactive
{
    /// <summary>
    /// Describes a reactive tests event: the component raising it, its name and attributes.
    /// </summary>
    [Serializable]
    public class ReactiveTestsEventDescriptor : ReactiveTestsCommonEntityDescriptor
    {
        public ReactiveTestsEventDescriptor(string componentName, string eventName)
            : base(componentName)
        {
            EventName = eventName;
        }

        public string EventName { get; }

        public override string ToString()
        {
            // Example: component "Comp", event "Started", no attributes gives "Comp::Started".
            return $"{ComponentName}::{EventName}{AttributesDescription}";
        }
    }
}
