using System;
using System.Collections.Generic;

namespace Enterprise.AI.Interfaces
{
    /// <summary>
    /// State of the installed anti-virus bases.
    /// </summary>
    public interface IBasesStatus
    {
        DateTime GetIssueDate();

        IEnumerable<string> GetBlackListFileNames();
    }
}
