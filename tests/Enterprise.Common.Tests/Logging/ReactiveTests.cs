/*
 * Exercises the reactive-event logging stack: a rate-limited product logger, a component logger
 * that writes to two logs, JSON-parameter contracts kept through DataContract serialization,
 * descriptor text forms, event riser decorators, an error interceptor and event waiting. Two
 * private fakes stand in for the event pipeline. RecordingEventRiser collects every raised event
 * so the decorators and the interceptor can be inspected afterwards. FakeEventWaiter hands back a
 * preset event, which drives the higher-level WaitEvent and WaitAnyEvent calls into their success,
 * error and timeout outcomes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Enterprise.Common.Logging;
using Enterprise.Common.Logging.ExecutionContext;
using Enterprise.Common.Logging.Reactive;
using Enterprise.Common.Remoting;
using Enterprise.Common.Remoting.Helpers;
using Xunit;

namespace Enterprise.Common.Tests.Logging
{
    public class ReactiveTests
    {
        /// <summary>
        /// Prefix of every support-information line produced for TestEvent.Started; the tests
        /// append the expected message text to it.
        /// </summary>
        private const string Started = "SupportInformation: Reactive event TestEvent::Started; message: ";

        /// <summary>
        /// Parameter type whose only public constructor takes the name; the serialization test
        /// checks that Name survives both DataContract round trips and JSON text.
        /// </summary>
        public sealed class Payload
        {
            private Payload()
            {
            }

            public Payload(string name)
            {
                Name = name;
            }

            public string Name { get; private set; }
        }

        private sealed class RecordingEventRiser : IEventRiser
        {
            /// <summary>
            /// Raised events in the order they arrived; the tests read them with Single, so an
            /// extra event fails the assertion.
            /// </summary>
            public readonly List<ReactiveTestsEvent> Events = new List<ReactiveTestsEvent>();

            public void RiseEvent(ReactiveTestsEvent eventToRise) => Events.Add(eventToRise);
        }

        private sealed class FakeEventWaiter : IEventWaiter
        {
            public ReactiveTestsEvent EventToReturn;

            /// <summary>
            /// Ignores the waiting parameters; a null EventToReturn yields false, which the callers
            /// turn into the timeout failure.
            /// </summary>
            public bool WaitEvent(EventWaitingParameters parameters, out ReactiveTestsEvent receivedEvent)
            {
                receivedEvent = EventToReturn;
                return EventToReturn != null;
            }
        }

        /// <summary>
        /// Writes the value into memory and reads it back with the same serializer; the position
        /// reset is needed because ReadObject would otherwise start at the end of the written data.
        /// </summary>
        private static T DataContractRoundTrip<T>(T value)
        {
            var serializer = new DataContractSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        [Fact]
        public void ProductLogger_LimitsEventsPerType_AndReportsSkippedOnes()
        {
            var log = new RecordingComponentLogger<SupportInformationEvent>();
            var time = new ManualTime();
            // Bucket of 2 with 60 items leaking per hour: limited0 and limited1 fill the bucket,
            // limited2 and limited3 are skipped, and the unlimited event bypasses the bucket.
            var logger = new ReactiveEventsProductLogger(new SupportInformationLogger(log), time, () => false, bucketSize: 2, leakageSpeedInItemsPerHour: 60);

            for (var i = 0; i < 4; i++)
                logger.LogReactiveEvent(TestEvent.Started, "limited" + i);
            logger.LogReactiveEvent(TestEvent.Started, "unlimited", isEventsCountLimited: false);
            // After one hour 60 items have leaked, so the bucket is empty again and "after" is
            // logged with the count of 2 skipped events appended.
            time.Now = time.Now.AddHours(1);
            logger.LogReactiveEvent(TestEvent.Started, "after");

            Assert.Equal(new[]
            {
                Started + "limited0",
                Started + "limited1",
                Started + "unlimited",
                Started + "after; 2 events were skipped"
            }, log.Lines);
        }

        [Fact]
        public void ProductLogger_LogsEverythingWhenVerbose_AndNothingWhenOffOnProduction()
        {
            var log = new RecordingComponentLogger<SupportInformationEvent>();
            // The verbose predicate returns true, so bucketSize 1 does not stop the second event;
            // the non-verbose logger with logging off on production writes nothing, leaving 2
            // lines in the shared log.
            var verbose = new ReactiveEventsProductLogger(new SupportInformationLoggerAdapter(log), new ManualTime(), () => true, bucketSize: 1);
            var offOnProduction = new ReactiveEventsProductLogger(new SupportInformationLoggerAdapter(log), new ManualTime(), () => false, shouldLogRtEventsOnProd: false);

            verbose.LogReactiveEvent(TestEvent.Started);
            verbose.LogReactiveEvent(TestEvent.Started);
            offOnProduction.LogReactiveEvent(TestEvent.Started);

            Assert.Equal(2, log.Lines.Count);
        }

        [Fact]
        public void UntypedComponentLogger_WritesBothFormsToBothLoggers_ThroughAlwaysLoggingProductLogger()
        {
            var productLog = new RecordingComponentLogger<SupportInformationEvent>();
            var testsLog = new RecordingComponentLogger<TestEvent>();
            // Each write goes to the tests log as "Name: message" and to the product logger; an
            // untyped write uses its EventSeverity as the event, which shows as
            // EventSeverity::Warning.
            var logger = new ReactiveTestsUntypedComponentLogger<TestEvent>(new AlwaysLoggingReactiveEventsProductLogger(new SupportInformationLogger(productLog)), "Component", testsLog);

            logger.Write("typed", TestEvent.Started);
            logger.Write(EventSeverity.Warning, "untyped");

            Assert.Equal(new[] { "Started: typed", "Warning: untyped" }, testsLog.Lines);
            Assert.Equal(new[]
            {
                Started + "typed",
                "SupportInformation: Reactive event EventSeverity::Warning; message: untyped"
            }, productLog.Lines);
        }

        [Fact]
        public void ParametrizedContract_KeepsItsParameterThroughDataContractSerialization()
        {
            // The message's Payload comes back as a Payload, and its ToString renders the
            // parameter as JSON inside Component::Message(...).
            var message = DataContractRoundTrip(new ReactiveTestsMessage("Component", "Message", new Payload("name")));
            var serializedObject = DataContractRoundTrip(new SerializedObject(new Payload("other")));

            Assert.Equal("name", ((Payload)message.Parameter).Name);
            Assert.Equal("Component::Message({\"Name\":\"name\"})", message.ToString());
            Assert.Equal("other", ((Payload)serializedObject.Value).Name);
            // ParametrizedContract takes an assembly-qualified type name plus JSON text and builds
            // Parameter from them: "42" becomes the Int32 42, and a JSON array becomes a List of
            // Payload.
            Assert.Equal(42, new ParametrizedContract("System.Int32, System.Private.CoreLib", "42").Parameter);
            Assert.Equal("x", ((List<Payload>)new ParametrizedContract(new List<Payload> { new Payload("x") }.GetType().AssemblyQualifiedName, "[{\"Name\":\"x\"}]").Parameter)[0].Name);
            // A WebClient type name is refused with SerializationException even for the trivial
            // JSON "{}", both here and on SerializedObject when its type and text are set after
            // construction.
            Assert.Throws<SerializationException>(() => new ParametrizedContract(typeof(System.Net.WebClient).AssemblyQualifiedName, "{}").Parameter);
            Assert.Throws<SerializationException>(() => new SerializedObject(null) { ParameterType = typeof(System.Net.WebClient).AssemblyQualifiedName, SerializedParameter = "{}" }.Value);
        }

        [Fact]
        public void Descriptors_DescribeThemselves()
        {
            // The facade descriptor prints its fields in a fixed order, with each attribute shown
            // as key=value.
            var facade = new TestFacadeDescriptor(typeof(IDisposable), 8080, new ReactiveTestsCommonEntityDescriptor("Service"), true,
                new List<ReactiveTestsEventAttribute> { new ReactiveTestsEventAttribute("a", "b") });
            // An event descriptor created with an execution context shows it as [EXCT=ctx]; the
            // timeout prints in the default TimeSpan form.
            var waiting = new EventWaitingParameters(new[] { ReactiveTestsEventDescriptorFactory.Create(TestEvent.Started, "Component", "ctx") }, TimeSpan.FromSeconds(5), true);

            Assert.Equal($"TestFacadeName: IDisposable, TestFacadeInterfaceAssemblyQualifiedName: {typeof(IDisposable).AssemblyQualifiedName}, " +
                         "Port: 8080, EntityDescriptor: Service, UseReliableSession: True, Attributes: a=b", facade.ToString());
            Assert.Equal("EventDescriptors: Component::Started [EXCT=ctx], Timeout: 00:00:05, IgnoreErrors: True", waiting.ToString());
        }

        [Fact]
        public void EventRiserDecorators_AddEnvironmentAndExecutionContext()
        {
            var riser = new RecordingEventRiser();
            var manager = new ExecutionContextManager();
            // The environment decorator wraps the execution-context decorator; the expected
            // descriptor carries both attributes, Environment first.
            var decorated = new EnvironmentAwareEventRiserDecorator(new ExecutionContextAwareEventRiserDecorator(riser, manager));
            // Set before raising and cleared in finally so the variable does not reach other tests
            // in the process.
            Environment.SetEnvironmentVariable(ReactiveTestsIntegrationHelper.EnvironmentNameVariable, "bench");
            try
            {
                // Raised inside ExecuteInContext so the inner decorator finds "ctx" as the current
                // context.
                manager.ExecuteInContext("ctx", () => decorated.RiseEvent(new ReactiveTestsEvent(new ReactiveTestsEventDescriptor("C", "E"), EventSeverity.Information)));
            }
            finally
            {
                Environment.SetEnvironmentVariable(ReactiveTestsIntegrationHelper.EnvironmentNameVariable, null);
            }

            Assert.Equal("C::E [Environment=bench, EXCT=ctx]", riser.Events.Single().EventDescriptor.ToString());
        }

        [Fact]
        public void ErrorsInterceptor_RaisesErrorsAsEvents_ButNotStoppedRemoteCalls()
        {
            var riser = new RecordingEventRiser();
            var log = new RecordingLogger();
            // The interceptor passes every line to the inner logger, hence 2 lines, but raises an
            // event only for the first; the second line contains the text of a
            // RemoteCallHandlingStoppedException and is not raised.
            var logger = new ErrorsInterceptor(log, riser);

            logger.Write("failed", EventSeverity.Critical, "Cat", 1);
            logger.Write("stopped: " + new RemoteCallHandlingStoppedException(), EventSeverity.Error, "Cat", 2);

            Assert.Equal(2, log.Lines.Count);
            var raised = Assert.Single(riser.Events);
            // The event is named Category::Error even though the first write's severity was
            // Critical, and its parameter is the written message.
            Assert.Equal("Cat::Error", raised.EventDescriptor.ToString());
            Assert.Equal("failed", raised.Parameter);
        }

        [Fact]
        public void EventWaiter_ReturnsTheEventParameter_AndFailsOnTimeoutOrError()
        {
            // The event's parameter 7 is what both waiting calls return on success.
            var waiter = new FakeEventWaiter { EventToReturn = new ReactiveTestsEvent(new ReactiveTestsEventDescriptor("C", "Started"), EventSeverity.Information, 7) };

            Assert.Equal(7, waiter.WaitEvent(TestEvent.Started, TimeSpan.FromSeconds(1), "C"));
            Assert.Equal(7, waiter.WaitAnyEvent(new[] { new EventToWait(TestEvent.Started) }, TimeSpan.FromSeconds(1)));

            // An event named Error makes the wait fail with a ContractViolationException whose
            // message mentions the received error.
            waiter.EventToReturn = new ReactiveTestsEvent(new ReactiveTestsEventDescriptor("C", "Error"), EventSeverity.Error, "boom");
            Assert.Contains("Error received", Assert.Throws<ContractViolationException>(() => waiter.WaitEvent(TestEvent.Started, TimeSpan.FromSeconds(1))).Message);

            // With no event the fake returns false, and the named-event overload reports a waiting
            // timeout.
            waiter.EventToReturn = null;
            Assert.Contains("Event waiting timeout", Assert.Throws<ContractViolationException>(() => waiter.WaitEvent(TestEvent.Started, "Named", "C", TimeSpan.FromSeconds(1))).Message);
        }
    }
}
