/*
 * Data contract message that names a component and a message, with an optional parameter handled
 * by the ParametrizedContract base class.
 */
using System;
using System.Runtime.Serialization;

namespace Enterprise.Common.Logging.Reactive
{
    [Serializable]
    [DataContract]
    public class ReactiveTestsMessage: ParametrizedContract
    {
        public ReactiveTestsMessage()
        {
        }

        /// <summary>
        /// The constructors differ only in how the parameter is given: none, an object, or a type
        /// name with its serialized text, which the base constructor receives.
        /// </summary>
        public ReactiveTestsMessage(string componentName, string messageName)
        {
            ComponentName = componentName;
            MessageName = messageName;
        }

        public ReactiveTestsMessage(string componentName, string messageName, object parameter) : base(parameter)
        {
            ComponentName = componentName;
            MessageName = messageName;
        }

        public ReactiveTestsMessage(string componentName, string messageName, string parameterType, string serializedParameter) : base(parameterType, serializedParameter)
        {
            ComponentName = componentName;
            MessageName = messageName;
        }

        [DataMember]
        public string ComponentName { get; set; }

        [DataMember]
        public string MessageName { get; set; }

        public override string ToString()
        {
            // Example: component Cache, message Flush and parameter description 42 give
            // Cache::Flush(42); with no description, the parentheses are left out.
            return $"{ComponentName}::{MessageName}{(string.IsNullOrEmpty(ParameterDescription) ? string.Empty : "(" + ParameterDescription + ")")}";
        }
    }
}
