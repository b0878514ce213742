/*
 * A component descriptor whose attribute list starts empty and is filled by callers. ToString
 * prints the component name, followed by any attributes.
 */
using System;
using System.Collections.Generic;
using Enterprise.Common.Collections;

namespace Enterprise.Common.Logging.Reactive
{
    /// <summary>
    /// Describes a product component taking part in reactive tests: its name and attributes.
    /// </summary>
    [Serializable]
    public class ReactiveTestsCommonEntityDescriptor
    {
        public ReactiveTestsCommonEntityDescriptor(string componentName)
        {
            ComponentName = componentName;
            Attributes = new List<ReactiveTestsEventAttribute>();
        }

        public string ComponentName { get; }

        public List<ReactiveTestsEventAttribute> Attributes { get; }

        /// <summary>
        /// This is empty when there are no attributes, so ToString gives just the name. Otherwise,
        /// it is a space, then the attributes joined by JoinToString with ", ", inside brackets.
        /// </summary>
        protected string AttributesDescription => Attributes.Count == 0 ? string.Empty : $" [{Attributes.JoinToString(", ")}]";

        public override string ToString()
        {
            return ComponentName + AttributesDescription;
        }
    }
}
