/*
 * Log-message converter whose CanHandle accepts every item and whose result is the item's own
 * ToString.
 */
#region Using Directives

using System;
using Enterprise.Common.Patterns;

#endregion

namespace Enterprise.Common.Logging
{
    [Serializable]
    public sealed class TrivialObjectToStringConverter
        : HandlerBase<object, string>
    {
        #region Implementation of Handler<object,string>

        public override bool CanHandle(object item)
        {
            return true;
        }

        #endregion

        protected override string GuardedHandle(object item)
        {
            return item.ToString();
        }
    }
}
