using System;

namespace Enterprise.Common.Logging.Reactive
{
    /// <summary>
    /// A named value attached to a reactive tests event or entity (environment, execution context...).
    /// </summary>
    [Serializable]
    public class ReactiveTestsEventAttribute
    {
        /// <summary>
        /// Neither name nor value is checked; ToString gives e.g. "EXCT=Run".
        /// </summary>
        public ReactiveTestsEventAttribute(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public string Value { get; }

        public override string ToString()
        {
            return $"{Name}={Value}";
        }
    }
}
