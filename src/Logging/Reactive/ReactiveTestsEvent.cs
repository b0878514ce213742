/*
 * A serializable event record with a descriptor and a severity, each set once; the parameter is
 * passed to the base class. ToString renders all three.
 */
using System;
using System.Runtime.Serialization;

namespace Enterprise.Common.Logging.Reactive
{
    /// <summary>
    /// A reactive tests event: its descriptor, severity and parameter.
    /// </summary>
    [Serializable, DataContract]
    public class ReactiveTestsEvent : ParametrizedContract
    {
        public ReactiveTestsEvent(ReactiveTestsEventDescriptor eventDescriptor, EventSeverity eventSeverity, object parameter = null)
            : base(parameter)
        {
            EventDescriptor = eventDescriptor;
            EventSeverity = eventSeverity;
        }

        [DataMember]
        public ReactiveTestsEventDescriptor EventDescriptor { get; private set; }

        [DataMember]
        public EventSeverity EventSeverity { get; private set; }

        public override string ToString()
        {
            // For example, the descriptor Db::Opened with severity Warning and an empty parameter
            // description gives "Db::Opened (Warning)". A description "x" adds ": x".
            return $"{EventDescriptor} ({EventSeverity}){(string.IsNullOrEmpty(ParameterDescription) ? string.Empty : ": " + ParameterDescription)}";
        }
    }
}
