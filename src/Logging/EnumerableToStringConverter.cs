/*
 * Log-message converter for collections: it handles any enumerable except strings and renders the
 * element count together with the joined elements.
 */
#region Using Directives

using System;
using System.Collections;
using System.Linq;
using Enterprise.Common.Collections;
using Enterprise.Common.Patterns;

#endregion


namespace Enterprise.Common.Logging
{
    [Serializable]
    public sealed class EnumerableToStringConverter
        : HandlerBase<object, string>
    {
        #region Implementation of Filter<in object>

        public override bool CanHandle(object item)
        {
            // Strings are excluded because a string is itself an IEnumerable of characters.
            return item is IEnumerable && !(item is string);
        }

        #endregion

        protected override string GuardedHandle(object item)
        {
            // The whole sequence is enumerated once into an array, so the count covers every
            // element and a lazy sequence runs to its end.
            var elements = ((IEnumerable)item).Cast<object>().ToArray();
            return string.Format("Enumerable: Count = {0}, Elements = ( {1} )", elements.Length, elements.JoinToString(", ", 10240));
        }
    }
}
