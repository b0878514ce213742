/*
 * Runs an action under a newly generated execution context name and, through the ExecuteInContext
 * extension, restores the previous context when the action finishes or throws.
 */
using System;

namespace Enterprise.Common.Logging.ExecutionContext
{
    public sealed class WithDefaultNameGenerationExecutionContextOperator
    {
        private readonly IExecutionContextNameGenerator _executionContextNameGenerator;
        private readonly IExecutionContextManager _executionContextManager;

        public WithDefaultNameGenerationExecutionContextOperator(IExecutionContextNameGenerator executionContextNameGenerator, IExecutionContextManager executionContextManager)
        {
            _executionContextNameGenerator = executionContextNameGenerator;
            _executionContextManager = executionContextManager;
        }

        public void Execute(Action execute)
        {
            // A new name is generated on every Execute, even when a context is already current.
            _executionContextManager.ExecuteInContext(_executionContextNameGenerator.GenerateContextName(), execute);
        }
    }
}
