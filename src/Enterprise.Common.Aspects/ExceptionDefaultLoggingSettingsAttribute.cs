using System;
using Enterprise.Common.Logging;

namespace Enterprise.Common.Aspects
{
	/// <summary>
	/// Tells the loggers with which severity an exception of the marked type is written and whether its message alone is enough.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class ExceptionDefaultLoggingSettingsAttribute : Attribute
	{
		public ExceptionDefaultLoggingSettingsAttribute(EventSeverity severity, bool doLogOnlyMessage = false)
		{
			Severity = severity;
			DoLogOnlyMessage = doLogOnlyMessage;
		}

		public EventSeverity Severity { get; }

		public bool DoLogOnlyMessage { get; }
	}
}
