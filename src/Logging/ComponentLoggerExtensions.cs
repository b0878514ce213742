/*
 * Extension methods that funnel convenience calls on component loggers into a single
 * Write(severity, text) call. Plain data goes through InternalWrite, which turns it into text; an
 * exception becomes text as either its message or the full ExceptionHandling rendering. When no
 * severity is given for an exception, GetDefaultLoggingSettings takes it from an
 * ExceptionDefaultLoggingSettingsAttribute on the exception type, from the attributes of the
 * flattened inner exceptions of an AggregateException, or else from IsWarningSeverity.
 */
#region Using Directives

using System;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using Enterprise.Common.Aspects;

#endregion

namespace Enterprise.Common.Logging
{
    public static class ComponentLoggerExtensions
    {
        #region Public Interface

        /// <summary>
        /// Logs the event with an empty message text.
        /// </summary>
        public static void Write<T>(this IComponentLogger<T> logger, T eventItem)
            where T : struct
        {
            logger.Write(string.Empty, eventItem);
        }

        public static void Write(this IComponentLogger source, EventSeverity severity, [NullIsOk] object data)
        {
            InternalWrite(source, severity, data);
        }

        public static void WriteWithProcessIdPrefix<T>(this IComponentLogger<T> logger, int processId, T eventItem)
            where T : struct
        {
            // The message repeats the event item after the process id, e.g. process id 42 and item
            // Started give "PID=42 Started".
            logger.Write(string.Format("PID={0} {1}", processId, eventItem), eventItem);
        }

        public static void WriteException(this IComponentLogger source, string message, Exception exception, bool doLogOnlyMessage = false)
        {
            var settings = GetDefaultLoggingSettings(exception);
            // The caller's flag can only switch message-only logging on: with false, the
            // attribute's DoLogOnlyMessage still applies.
            source.WriteException(settings.DefaultLoggingSeverity, message, exception, doLogOnlyMessage || settings.DoLogOnlyMessage);
        }

        public static void WriteException(this IComponentLogger source, EventSeverity severity, string message, Exception exception, bool doLogOnlyMessage = false)
        {
            var exceptionText = doLogOnlyMessage ? exception.Message : ExceptionHandling.ConvertToString(exception);
            // The caller's message and the exception text end up on separate lines.
            InternalWrite(source, severity, message + Environment.NewLine + exceptionText);
        }

        public static void WriteException(this IComponentLogger source, Exception exception)
        {
            var settings = GetDefaultLoggingSettings(exception);
            // Unlike the overload with a message, no caller flag is combined here; the settings
            // alone decide severity and message-only logging.
            source.WriteException(settings.DefaultLoggingSeverity, exception, settings.DoLogOnlyMessage);
        }

        public static void WriteException(this IComponentLogger source, EventSeverity severity, Exception exception, bool doLogOnlyMessage = false)
        {
            InternalWrite(source, severity, doLogOnlyMessage ? exception.Message : ExceptionHandling.ConvertToString(exception));
        }

        public static void WriteError(this IComponentLogger source, [NullIsOk] object data)
        {
            InternalWrite(source, EventSeverity.Error, data);
        }

        public static void WriteWarning(this IComponentLogger source, [NullIsOk] object data)
        {
            InternalWrite(source, EventSeverity.Warning, data);
        }

        public static void WriteInformation(this IComponentLogger source, [NullIsOk] object data)
        {
            InternalWrite(source, EventSeverity.Information, data);
        }

        public static void WriteVerbose(this IComponentLogger source, [NullIsOk] object data)
        {
            InternalWrite(source, EventSeverity.Verbose, data);
        }

        #endregion

        #region Utilities

        private static void InternalWrite(this IComponentLogger source, EventSeverity severity, object data)
        {
            // Null data becomes an empty string instead of being passed on as null, which is what
            // lets the public overloads accept null.
            source.Write(severity, data?.ToString() ?? string.Empty);
        }

        private static ExceptionLoggingSettings GetDefaultLoggingSettings(Exception exception)
        {
            var defaultSettingsAttribute = exception.GetType().GetCustomAttribute<ExceptionDefaultLoggingSettingsAttribute>();
            // Computed up front but used only when no attribute-based settings are found.
            var severity = IsWarningSeverity(exception) ? EventSeverity.Warning : EventSeverity.Error;

            if (defaultSettingsAttribute == null)
            {
                var aggregateException = exception as AggregateException;
                if (aggregateException != null)
                {
                    // Flatten unwraps nested AggregateExceptions, so each leaf inner exception is
                    // checked for its own attribute; a type without one leaves null in this array.
                    var innerExceptionAttributes = aggregateException.Flatten().InnerExceptions.Select(innerException => innerException.GetType().GetCustomAttribute<ExceptionDefaultLoggingSettingsAttribute>()).ToArray();

                    // Aggregate settings apply only when every inner exception carries the
                    // attribute: severity is the smallest EventSeverity value among them, and
                    // message-only logging holds only if all of them ask for it. Otherwise control
                    // falls through to the warning or error choice below.
                    if (innerExceptionAttributes.All(attribute => attribute != null))
                    {
                        return new ExceptionLoggingSettings(
                            innerExceptionAttributes.Select(attribute => attribute.Severity).Min(),
                            innerExceptionAttributes.All(attribute => attribute.DoLogOnlyMessage));
                    }
                }
            }

            // An attribute on the exception's own type wins over both the aggregate path and the
            // warning check; without any attribute the full exception text is logged.
            return defaultSettingsAttribute == null
                ? new ExceptionLoggingSettings(severity, false)
                : new ExceptionLoggingSettings(defaultSettingsAttribute.Severity, defaultSettingsAttribute.DoLogOnlyMessage);
        }

        private static bool IsWarningSeverity(Exception exception)
        {
            // System.ServiceModel communication failures are logged as warnings instead of errors.
            if (exception is FaultException || exception is CommunicationObjectFaultedException || exception is CommunicationException)
            {
                return true;
            }

            var objectDisposedException = exception as ObjectDisposedException;
            if (objectDisposedException != null)
            {
                // An ObjectDisposedException counts as a warning only when its message names
                // MemoryPoolBlock; any other one stays an error.
                return IsWellKnownAspCoreObjectDisposedException(objectDisposedException);
            }

            return false;
        }

        private static bool IsWellKnownAspCoreObjectDisposedException(ObjectDisposedException objectDisposedException)
        {
            return objectDisposedException.Message.Contains("Object name: 'MemoryPoolBlock'");
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// Severity and message-only flag resolved for one exception by GetDefaultLoggingSettings.
        /// </summary>
        private sealed class ExceptionLoggingSettings
        {
            public ExceptionLoggingSettings(EventSeverity defaultLoggingSeverity, bool doLogOnlyMessage)
            {
                DefaultLoggingSeverity = defaultLoggingSeverity;
                DoLogOnlyMessage = doLogOnlyMessage;
            }

            public EventSeverity DefaultLoggingSeverity { get; }

            public bool DoLogOnlyMessage { get; }
        }

        #endregion
    }
}
