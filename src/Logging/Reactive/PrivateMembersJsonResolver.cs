/*
 * Json.NET contract resolver that makes properties with a private setter writable, so
 * ParametrizedContract can fill them when deserializing parameters.
 */
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Enterprise.Common.Logging.Reactive
{
    public class PrivateMembersJsonResolver : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var prop = base.CreateProperty(member, memberSerialization);

            if (prop.Writable) return prop;

            var property = member as PropertyInfo;
            // Properties without any setter, and members that are not properties, stay read-only.
            var hasPrivateSetter = property?.GetSetMethod(true) != null;
            prop.Writable = hasPrivateSetter;

            return prop;
        }
    }
}
