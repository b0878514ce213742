/*
 * Wraps two IBasesStatus queries so that a thrown exception becomes a logged fallback value.
 * GetIssueDateOrNull falls back to null and GetBlackListFileNamesOrEmpty falls back to an empty
 * sequence. Both run the query through ExceptionHandling.CriticalExceptionSafeHandle, which
 * receives the handler.
 */
using Enterprise.AI.Interfaces;
using Enterprise.Common.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Enterprise.Common.Licensing
{
    public static class BasesStatusExtensions
    {
        public static DateTime? GetIssueDateOrNull(this IBasesStatus basesStatus, IComponentLogger logger)
        {
            // The date is wrapped in DateTime? so that the success path and the null fallback
            // share one return type.
            return ExceptionHandling.CriticalExceptionSafeHandle(() => new DateTime?(basesStatus.GetIssueDate()), exception =>
            {
                logger.WriteException(exception);

                return null;
            });
        }

        public static IEnumerable<string> GetBlackListFileNamesOrEmpty(this IBasesStatus basesStatus, IComponentLogger logger)
        {
            // Passes the method group, so the query runs inside the handler and its failures reach
            // the fallback.
            return ExceptionHandling.CriticalExceptionSafeHandle(basesStatus.GetBlackListFileNames, exception =>
            {
                logger.WriteException(exception);

                return Enumerable.Empty<string>();
            });
        }
    }
}
