/*
 * Attribute that attaches a fixed EventSeverity to a property or field; the value is set only
 * through the constructor.
 */
#region Using Directives

using System;

#endregion


namespace Enterprise.Common.Logging
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class EventSeverityAttribute :
        Attribute
    {
        #region Constructor

        public EventSeverityAttribute(EventSeverity eventSeverity)
        {
            EventSeverity = eventSeverity;
        }


        #endregion

        #region Properties

        public EventSeverity EventSeverity
        {
            get;
            private set;
        }

        #endregion

    }
}
