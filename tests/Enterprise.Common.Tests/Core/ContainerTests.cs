using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Enterprise.Common.LiteContainer;
using Enterprise.Common.LiteContainer.EagerInitialization;
using Enterprise.Common.LiteContainer.Internal;
using Enterprise.Common.LiteContainer.ObjectProviders;
using Xunit;

namespace Enterprise.Common.Tests.Core
{
    public class ContainerTests
    {
        [Fact]
        public void EagerObjectsInitializer_RunsGettersWhenRegistrationCompletesAndRefusesLateOnes()
        {
            var container = new EventOnlyContainer();
            var initializer = new EagerObjectsInitializer(container);
            var created = new List<string>();
            initializer.Add(() => created.Add("a"));
            initializer.Add(() => created.Add("b"));
            Assert.Empty(created);

            container.OnProvidersRegistrationIsComplete();
            Assert.Equal(new[] { "a", "b" }, created);
            Assert.Null(container.Handlers);
            Assert.Throws<InvalidOperationException>(() => initializer.Add(() => created.Add("c")));
        }

        [Fact]
        public void LiteContainerUtilities_GetsTheMemberName()
        {
            Expression<Func<string, int>> expression = text => text.Length;
            Assert.Equal("Length", LiteContainerUtilities.GetMemberName(expression));
        }

        [Fact]
        public void SingletonObjectProvider_CreatesOneInstanceRaisesEventsAndDisposesOnce()
        {
            var createdCount = 0;
            var events = new List<string>();
            var instance = new DisposableItem();
            var provider = new SingletonObjectProvider(() => { createdCount++; return instance; });
            provider.ObjectCreated += item => events.Add("created");
            provider.ObjectDisposing += item => events.Add("disposing");

            Assert.Same(instance, provider.GetObject());
            Assert.Same(instance, provider.GetObject());
            Assert.Equal(1, createdCount);

            provider.Dispose();
            provider.Dispose();
            Assert.Equal(1, instance.DisposeCount);
            Assert.Equal(new[] { "created", "disposing" }, events);
        }

        [Fact]
        public void SingletonObjectProvider_RefusesRecursiveCreation()
        {
            SingletonObjectProvider provider = null;
            provider = new SingletonObjectProvider(() => provider.GetObject());
            Assert.Throws<ContractViolationException>(() => provider.GetObject());
        }

        [Fact]
        public void PrototypeObjectProvider_CreatesANewObjectEachTime()
        {
            var provider = new PrototypeObjectProvider(() => new object());
            Assert.NotSame(provider.GetObject(), provider.GetObject());
        }

        [Fact]
        public void FirstAccessTimeSavingObjectProvider_KeepsTheOrderOfFirstAccesses()
        {
            var first = new FirstAccessTimeSavingObjectProvider(new PrototypeObjectProvider(() => "a"));
            var second = new FirstAccessTimeSavingObjectProvider(new SingletonObjectProvider(() => new DisposableItem()));

            Assert.Equal(long.MinValue, first.FirstAccessTime);
            second.GetObject();
            Assert.Equal("a", first.GetObject());
            var firstTime = first.FirstAccessTime;
            first.GetObject();

            Assert.Equal(firstTime, first.FirstAccessTime);
            Assert.True(second.FirstAccessTime < first.FirstAccessTime);

            var item = (DisposableItem)second.GetObject();
            second.Dispose();
            Assert.Equal(1, item.DisposeCount);
        }

        [Fact]
        public void LoggingObjectProvider_LogsTheChainOfNamesWhenResolvingFails()
        {
            var logger = new ListLogger();
            var inner = new LoggingObjectProvider(
                new PrototypeObjectProvider(() => throw new InvalidOperationException("cannot create")),
                new ObjectProviderDescriptor("inner", typeof(string)), logger);
            var outer = new LoggingObjectProvider(
                new PrototypeObjectProvider(() => inner.GetObject()), new ObjectProviderDescriptor("outer", typeof(int)), logger);

            Assert.Throws<InvalidOperationException>(() => outer.GetObject());

            var message = Assert.Single(logger.Messages);
            Assert.Contains("String:inner" + Environment.NewLine + "Int32:outer", message);
            Assert.Contains("cannot create", message);
            Assert.Equal(Enterprise.Common.Logging.EventSeverity.Error, logger.Severities[0]);

            var working = new LoggingObjectProvider(new PrototypeObjectProvider(() => "ok"), new ObjectProviderDescriptor("w", typeof(string)), logger);
            Assert.Equal("ok", working.GetObject());
            Assert.Equal("ok", working.GetObject());
        }

        private sealed class DisposableItem : IDisposable
        {
            public int DisposeCount;
            public void Dispose() => DisposeCount++;
        }

        /// <summary>A container that has nothing but its registration-complete event.</summary>
        private sealed class EventOnlyContainer : ILiteContainer
        {
            public Action Handlers;
            public event Action ProvidersRegistrationIsComplete { add => Handlers += value; remove => Handlers -= value; }
            public void OnProvidersRegistrationIsComplete() => Handlers?.Invoke();
            public IEnumerable<ObjectProviderDescriptor> ObjectProviderDescriptors => throw new NotSupportedException();
            public IObjectProvider GetObjectProvider(string objectIdentifier) => throw new NotSupportedException();
            public IEnumerable<IObjectProvider> GetAllObjectProvidersForType(Type objectType) => throw new NotSupportedException();
            public void Register(string objectIdentifier, Type objectType, IObjectProvider objectProvider, bool registerNew) => throw new NotSupportedException();
            public void Dispose() { }
        }
    }
}
