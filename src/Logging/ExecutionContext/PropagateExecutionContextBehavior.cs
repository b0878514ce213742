/*
 * WCF endpoint behavior that carries the execution context name from client to service. On the
 * client, a message inspector adds an EXECUTION_CONTEXT header holding the current name to each
 * outgoing request when a name is defined. On the service, a call context initializer on every
 * dispatch operation reads that header, sets the context before the operation runs and clears it
 * afterwards. Both sides use the ExecutionContextManager instance the behavior creates.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using Enterprise.Common.Services;

namespace Enterprise.Common.Logging.ExecutionContext
{
    [NullIsOkForMembers]
    public sealed class PropagadeExecutionContextBehavior : IEndpointBehavior
    {
        private readonly IExecutionContextManager _executionContextManager;
        /// <summary>
        /// Header name shared by both sides; the header uses the empty namespace, and creation and
        /// lookup must agree on it.
        /// </summary>
        private const string ExecutionContextHeaderName = "EXECUTION_CONTEXT";

        public PropagadeExecutionContextBehavior()
        {
            _executionContextManager = new ExecutionContextManager();
        }

        [NullIsOkForMembers]
        private sealed class ExecutionContextClientMessageInspector : IClientMessageInspector
        {
            private readonly IExecutionContextGetter _executionContextGetter;

            public ExecutionContextClientMessageInspector(IExecutionContextGetter executionContextGetter)
            {
                _executionContextGetter = executionContextGetter;
            }

            public object BeforeSendRequest(ref Message request, IClientChannel channel)
            {
                if (_executionContextGetter.IsCurrentExecutionContextDefined)
                    request.Headers.Add(MessageHeader.CreateHeader(ExecutionContextHeaderName, string.Empty, _executionContextGetter.GetCurrentExecutionContext()));

                // No correlation state is needed, so null goes to AfterReceiveReply, which does
                // nothing.
                return null;
            }

            public void AfterReceiveReply(ref Message reply, object correlationState)
            {
            }
        }

        [NullIsOkForMembers]
        private sealed class CallContextInitializer : ICallContextInitializer
        {
            private readonly IExecutionContextSetter _executionContextSetter;

            public CallContextInitializer(IExecutionContextSetter executionContextSetter)
            {
                _executionContextSetter = executionContextSetter;
            }

            public object BeforeInvoke(InstanceContext instanceContext, IClientChannel channel, Message message)
            {
                var headerIndex = message.Headers.FindHeader(ExecutionContextHeaderName, string.Empty);
                // Without the header nothing is set, but AfterInvoke still clears the slot.
                if (headerIndex == -1)
                    return null;

                var executionContext = message.Headers.GetHeader<string>(headerIndex);
                // A header value equal to the dash frees the slot instead of setting it.
                _executionContextSetter.SetExecutionContext(executionContext);
                return null;
            }

            public void AfterInvoke(object correlationState)
            {
                _executionContextSetter.ClearExecutionContext();
            }
        }

        #region IEndpointBehavior

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        public void AddBindingParameters(ServiceEndpoint endpoint,
            BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint,
            EndpointDispatcher endpointDispatcher)
        {
            // Registers one initializer per operation, each holding the shared manager.
            foreach (var operation in endpointDispatcher.DispatchRuntime.Operations)
            {
                operation.CallContextInitializers.Add(new CallContextInitializer(_executionContextManager));
            }
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint,
            ClientRuntime clientRuntime)
        {
            // Only requests are touched; replies are not inspected for a header.
            clientRuntime.MessageInspectors.Add(new ExecutionContextClientMessageInspector(_executionContextManager));
        }
        #endregion
    }
}
