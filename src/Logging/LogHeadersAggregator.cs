/*
 * Combines several log headers into one text block, writing each header's ToString on its own
 * line.
 */
#region Using Directives

using System.Collections;
using System.Text;

#endregion

namespace Enterprise.Common.Logging
{
    public sealed class LogHeadersAggregator
    {
        #region Constructor

        public LogHeadersAggregator(IEnumerable logHeaders)
        {
            _logHeaders = logHeaders;
        }

        #endregion

        #region Data

        private readonly IEnumerable _logHeaders;

        #endregion

        #region Overrides of Object

        public override string ToString()
        {
            var builder = new StringBuilder();
            // The sequence is enumerated on every ToString call, so headers show their state at
            // that moment rather than at construction.
            foreach (object header in _logHeaders)
            {
                builder.AppendLine(header.ToString());
            }
            return builder.ToString();
        }

        #endregion
    }
}
