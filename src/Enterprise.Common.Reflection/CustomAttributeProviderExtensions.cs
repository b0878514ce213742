using System;
using System.Linq;
using System.Reflection;

namespace Enterprise.Common.Reflection
{
    public static class CustomAttributeProviderExtensions
    {
        /// <summary>
        /// Returns the one attribute of type <typeparamref name="TAttribute"/> that the type or member carries;
        /// throws when it carries none or more than one.
        /// </summary>
        public static TAttribute RequestSingleCustomAttribute<TAttribute>(this ICustomAttributeProvider attributeProvider)
            where TAttribute : Attribute
        {
            var attributes = attributeProvider.GetCustomAttributes(typeof(TAttribute), false).Cast<TAttribute>().ToArray();
            if (attributes.Length != 1)
                throw new InvalidOperationException($"{attributeProvider} has {attributes.Length} attributes of type {typeof(TAttribute).Name}, one expected.");

            return attributes[0];
        }
    }
}
