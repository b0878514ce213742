#region Using Directives

using System;
using System.Linq;
using System.Runtime.Serialization;
using Enterprise.Common.ExtensionAlgorithms;
using Enterprise.Common.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

#endregion

namespace Enterprise.Common.Logging.Reactive
{
    /// <summary>
    /// Carries one object as JSON plus its assembly-qualified type name, so it travels as two
    /// strings and is rebuilt on first read.
    /// </summary>
    [Serializable, DataContract]
    public class ParametrizedContract
    {
        /// <summary>
        /// Maps type names written on .NET Core (System.Private.CoreLib) to mscorlib so they
        /// resolve where the core library is mscorlib.
        /// </summary>
        private sealed class DotNetCompatibleSerializationBinder : DefaultSerializationBinder
        {
            public const string CoreLibAssembly = "System.Private.CoreLib";
            public const string MscorlibAssembly = "mscorlib";

            public override Type BindToType(string assemblyName, string typeName)
            {
                if (assemblyName == CoreLibAssembly)
                {
                    assemblyName = MscorlibAssembly;
                    // Also rewrites names nested in generic arguments, e.g. List`1[[System.Int32,
                    // System.Private.CoreLib]] becomes List`1[[System.Int32, mscorlib]].
                    typeName = typeName.Replace(CoreLibAssembly, MscorlibAssembly);
                }

                return base.BindToType(assemblyName, typeName);
            }
        }

        /// <summary>
        /// Not serialized; a receiver rebuilds it from SerializedParameter on first access.
        /// </summary>
        [NonSerialized]
        private object _parameter;

        public ParametrizedContract()
        {
            ParameterType = string.Empty;
            SerializedParameter = string.Empty;
        }

        public ParametrizedContract(object parameter)
        {
            // A null parameter leaves both strings null, unlike the parameterless constructor
            // which sets them empty.
            if (parameter == null)
            {
                return;
            }

            var parameterType = parameter.GetType();

            _parameter = parameter;
            // Reference loops are skipped, so a cyclic graph is written and read back without its
            // back references.
            SerializedParameter = JsonConvert.SerializeObject(parameter, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
            ParameterType = parameterType.AssemblyQualifiedName;
        }

        public ParametrizedContract(string parameterType, string serializedParameter)
        {
            ParameterType = parameterType;
            SerializedParameter = serializedParameter;
        }

        [DataMember]
        // This property is used by WCF. Do not make it private.
        public string ParameterType { get; private set; }

        [DataMember]
        public string SerializedParameter { get; private set; }

        /// <summary>
        /// The raw JSON, shown as the parameter's text.
        /// </summary>
        public string ParameterDescription => SerializedParameter;

        private static readonly ConcurrentMemoizer<Type, bool> _typesWithParameterlessConstructors = new ConcurrentMemoizer<Type, bool>();

        public object Parameter
        {
            get
            {
                // The first read deserializes and caches; a null result is not cached, so every
                // later read tries again.
                return _parameter = _parameter ?? GetParameter();
            }
        }

        private object GetParameter()
        {
            // Missing type or payload yields null rather than an error.
            if (SerializedParameter.IsNullOrWhiteSpace() || ParameterType.IsNullOrWhiteSpace())
            {
                return null;
            }

            // https://docs.microsoft.com/en-us/dotnet/api/system.type.assemblyqualifiedname?view=netframework-4.7.1.  Microsoft conversion breaks compatibility with .Net 4
            string currentAssemblyQualifiedName = ParameterType.Contains(DotNetCompatibleSerializationBinder.CoreLibAssembly) ? ParameterType.Replace(DotNetCompatibleSerializationBinder.CoreLibAssembly, DotNetCompatibleSerializationBinder.MscorlibAssembly) : ParameterType; 
            // The type goes through GetParameterType first, so a refused type throws before any
            // JSON is read.
            return JsonConvert.DeserializeObject
                (SerializedParameter,
                 GetParameterType(currentAssemblyQualifiedName),

                    // ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor is set to avoid errors on deserialization of types without default constructor:
                    // Unable to find a constructor to use for type Tmt.Common.Utils.SupportInformation.SupportFile`2[OfflineRunner.Ieq.Events.IEqLogRequestedEvent,System.Byte[]]. 
                    // A class should either have a default constructor, one constructor with arguments or a constructor marked with the JsonConstructor attribute.
                    // Path ''
                    new JsonSerializerSettings { ContractResolver = new PrivateMembersJsonResolver(), ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor, SerializationBinder = new DotNetCompatibleSerializationBinder() }); 
        }

        /// <summary>
        /// The type that a message names for its parameter. Only plain values (primitives, strings, enums, dates, guids), types of the
        /// application's own assemblies, and arrays, nullables and generic collections of these are read: the framework's other types are
        /// refused, so that a message can't have them made and filled.
        /// </summary>
        internal static Type GetParameterType(string assemblyQualifiedName)
        {
            // throwOnError is true: an unknown type name throws instead of giving null.
            var type = Type.GetType(assemblyQualifiedName, true);
            if (!IsParameterType(type))
            {
                throw new SerializationException("A parameter of type " + type + " is not read from a message.");
            }

            return type;
        }

        private static bool IsParameterType(Type type)
        {
            // Arrays and other element-bearing types are judged by their element type, e.g. Guid[]
            // by Guid.
            if (type.HasElementType)
            {
                return IsParameterType(type.GetElementType());
            }

            // Application types are those neither in the GAC nor in the assembly defining object.
            var isApplicationType = !type.Assembly.GlobalAssemblyCache && type.Assembly != typeof(object).Assembly;
            if (type.IsGenericType)
            {
                // Allowed only if every type argument is allowed too: Dictionary<string, Guid>
                // passes, a list of a refused type does not.
                return (isApplicationType || type.GetGenericTypeDefinition() == typeof(Nullable<>) || type.Namespace == "System.Collections.Generic")
                       && type.GetGenericArguments().All(IsParameterType);
            }

            return isApplicationType || type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                   || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(Guid);
        }
    }
}
