/*
 * Wraps a value so it can travel as two data contract strings: its JSON text and its
 * assembly-qualified type name. The strings are filled from the held value just before
 * serialization, and the value is rebuilt lazily from them on first access after deserialization.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Enterprise.Common.Logging.Reactive
{
    [DataContract]
    public class SerializedObject
    {
        [NonSerialized]
        private object _value;

        public SerializedObject(object value)
        {
            _value = value;
        }

        private SerializedObject()
        {
            
        }

        [DataMember]
        public string ParameterType { get; set; }

        [DataMember]
        public string SerializedParameter { get; set; }

        /// <summary>
        /// A null result from GetValue is not cached, so deserialization is tried again on each
        /// access.
        /// </summary>
        public object Value => _value ?? (_value = GetValue());

        [OnSerializing]
        internal void OnSerializingMethod(StreamingContext context)
        {
            // Without a held value, the existing strings are kept, so a deserialized instance
            // serializes its original text again.
            if (_value == null)
                return;

            var valueType = _value.GetType();
            SerializedParameter = JsonConvert.SerializeObject(_value, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
            ParameterType = valueType.AssemblyQualifiedName;
        }

        private object GetValue()
        {
            if (SerializedParameter.IsNullOrWhiteSpace() || ParameterType.IsNullOrWhiteSpace())
                return null;

            return JsonConvert.DeserializeObject(SerializedParameter, ParametrizedContract.GetParameterType(ParameterType), new JsonSerializerSettings { ContractResolver = new PrivateMembersJsonResolver(), ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor });
        }
    }
}
