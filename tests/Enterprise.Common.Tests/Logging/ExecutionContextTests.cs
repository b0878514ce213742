/*
 * Tests the execution context manager and the operators and interceptors built on it. The context
 * is not per instance: ContextCapturingInvocation creates its own manager and still reads what the
 * test's manager set. The constructor therefore clears it, so no test starts inside a context left
 * by another.
 */
using System;
using Enterprise.Common.Aop;
using Enterprise.Common.Logging.ExecutionContext;
using Enterprise.Common.Logging.Reactive;
using Xunit;

namespace Enterprise.Common.Tests.Logging
{
    public class ExecutionContextTests
    {
        private readonly ExecutionContextManager _manager = new ExecutionContextManager();

        public ExecutionContextTests()
        {
            // xUnit builds a new instance for each test, so this clearing runs before every test.
            _manager.ClearExecutionContext();
        }

        /// <summary>
        /// Stores the context that is current while the intercepted call runs, and returns the
        /// target unchanged.
        /// </summary>
        private sealed class ContextCapturingInvocation : IMethodInvocation
        {
            public string Context;

            public object Invoke(object target, object[] parameters)
            {
                Context = new ExecutionContextManager().GetCurrentExecutionContext();
                return target;
            }
        }

        [Fact]
        public void ExecuteInContext_RunsInTheContext_AndRestoresThePreviousOne()
        {
            _manager.SetExecutionContext("outer");

            var inner = _manager.ExecuteInContext("inner", () => _manager.GetCurrentExecutionContext());

            // Inside the call the context is "inner", and afterwards the previous "outer" is back.
            Assert.Equal("inner", inner);
            Assert.Equal("outer", _manager.GetCurrentExecutionContext());

            // After "-" is set and a call runs, no context counts as defined, so "-" is treated as
            // no context.
            _manager.SetExecutionContext("-");
            _manager.ExecuteInContext("inner", () => { });
            Assert.False(_manager.IsCurrentExecutionContextDefined);
        }

        [Fact]
        public void ExecuteUsingContext_AppendsToTheCurrentContext_OrMakesItUnique()
        {
            _manager.SetExecutionContext("outer");
            string appended = null, unique = null;

            _manager.ExecuteUsingContext("inner", () => appended = _manager.GetCurrentExecutionContext(), appendContext: true);
            _manager.ExecuteUsingContext("inner", () => unique = _manager.GetCurrentExecutionContext(), uniqueContext: true);

            // Appending joins the contexts with "-". A unique context is the name followed by " -
            // " and a GUID, and in both cases "outer" is restored.
            Assert.Equal("outer-inner", appended);
            Assert.StartsWith("inner - ", unique);
            Assert.True(Guid.TryParse(unique.Substring("inner - ".Length), out _));
            Assert.Equal("outer", _manager.GetCurrentExecutionContext());
        }

        [Fact]
        public void NameGenerator_GivesNewPrefixedNames_ToTheOperatorsContexts()
        {
            var operatorWithNames = new WithDefaultNameGenerationExecutionContextOperator(new ExecutionContextNameGenerator("OP"), _manager);
            string first = null, second = null;

            operatorWithNames.Execute(() => first = _manager.GetCurrentExecutionContext());
            operatorWithNames.Execute(() => second = _manager.GetCurrentExecutionContext());

            // Each Execute gets a fresh name, "OP" plus digits, and no context is left defined
            // afterwards.
            Assert.Matches("^OP[0-9]+$", first);
            Assert.NotEqual(first, second);
            Assert.False(_manager.IsCurrentExecutionContextDefined);
        }

        [Fact]
        public void Interceptors_DefineAContextForTheCall_TheAwareOneOnlyWhenNoneIsDefined()
        {
            // Any MethodInfo will do here, because the capturing invocation ignores it.
            var method = typeof(object).GetMethod(nameof(ToString));
            var invocation = new ContextCapturingInvocation();
            var generator = new ExecutionContextNameGenerator("IC");
            IMethodInterceptor aware = new ExecutionContextAwareInterceptor(new object(), generator, _manager);

            // With no context defined, the aware interceptor makes a generated "IC" name for the
            // call and removes it afterwards.
            aware.Invoke(method, new object[0], invocation);
            Assert.StartsWith("IC", invocation.Context);
            Assert.False(_manager.IsCurrentExecutionContextDefined);

            _manager.SetExecutionContext("outer");
            // With "outer" already defined, the aware interceptor keeps it.
            aware.Invoke(method, new object[0], invocation);
            Assert.Equal("outer", invocation.Context);

            // The defining interceptor sets a generated name even while "outer" is current.
            new ExecutionContextDefiningInterceptor(new object(), generator).Invoke(method, new object[0], invocation);
            Assert.StartsWith("IC", invocation.Context);
        }
    }
}
