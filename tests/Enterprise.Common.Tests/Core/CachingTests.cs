/*
 * Tests the caching helpers: providers that create an item lazily, check it on each read and
 * replace or keep it; their async variant; the sliding-expiration typed memory cache; and the
 * value wrapper. Each test drives a provider through create, reuse, invalidation and reset.
 * Counters and the IsDisposed flag of Item record what the provider did at each step.
 */
using System;
using System.Threading.Tasks;
using Enterprise.Common.Utilities;
using Xunit;

namespace Enterprise.Common.Tests.Core
{
    public class CachingTests
    {
        /// <summary>
        /// A disposable item whose flag shows whether a provider or cache disposed it.
        /// </summary>
        private sealed class Item : IDisposable
        {
            public bool IsDisposed;
            public void Dispose() => IsDisposed = true;
        }

        [Fact]
        public void CachedValueProvider_CachesRecreatesOnFailedCheckAndResets()
        {
            var created = 0;
            // The validity check reads this captured flag, so flipping it makes the cached item
            // fail its next check.
            var isValid = true;
            var provider = CachedValueProviderFactory.CreateItemProvider(() => { created++; return new Item(); }, item => isValid);

            var first = provider.GetValue();
            Assert.Same(first, provider.GetValue());
            Assert.Equal(1, created);

            isValid = false;
            // With the check failing, GetValue creates a new item and disposes the old one.
            var second = provider.GetValue();
            Assert.NotSame(first, second);
            Assert.True(first.IsDisposed);

            isValid = true;
            // Reset disposes the current item, and the next GetValue builds a fresh one. That
            // makes three creations in all: the first item, its replacement and the one after
            // Reset.
            provider.Reset();
            Assert.True(second.IsDisposed);
            Assert.NotSame(second, provider.GetValue());
            Assert.Equal(3, created);
        }

        [Fact]
        public async Task CachedValueProvider_WithCatchExceptions_KeepsOldItemWhenRecreationFails()
        {
            var fail = false;
            Exception caught = null;
            // With catchExceptions set, a failing factory is reported to onException and the
            // previous value is returned instead of the exception.
            var provider = CachedValueProviderFactory.CreateItemProvider(
                () => fail ? throw new InvalidOperationException("boom") : "value",
                item => !fail, onException: e => caught = e, catchExceptions: true);

            Assert.Equal("value", provider.GetValue());
            fail = true;
            Assert.Equal("value", provider.GetValue());
            Assert.IsType<InvalidOperationException>(caught);

            fail = false;
            var items = CachedValueProviderFactory.CreateItemProvider(() => fail ? throw new InvalidOperationException() : new Item(), item => !fail, catchExceptions: true);
            // The selector here returns its input, so the async provider hands back the cached
            // Item itself.
            var asyncItems = CachedValueProviderFactory.CreateAsyncItemProvider(() => fail ? Task.FromException<Item>(new InvalidOperationException()) : Task.FromResult(new Item()), item => item, catchExceptions: true);
            items.GetValue();
            await asyncItems.GetValueAsync();
            fail = true;
            // While creation fails, the sync provider's check fails and the async provider has
            // just been Reset. The assertions below show that neither gives back a disposed item.
            asyncItems.Reset();
            Assert.False(items.GetValue().IsDisposed);
            Assert.False((await asyncItems.GetValueAsync()).IsDisposed);

            // Without catchExceptions, the factory's exception reaches the caller of GetValue.
            var throwing = CachedValueProviderFactory.CreateItemProvider<string>(() => throw new InvalidOperationException());
            Assert.Throws<InvalidOperationException>(() => throwing.GetValue());
        }

        [Fact]
        public async Task AsyncCachedValueProvider_CachesSelectsAndResets()
        {
            var created = 0;
            var provider = CachedValueProviderFactory.CreateAsyncItemProvider(
                async () => { await Task.Yield(); return "item" + ++created; }, item => item.ToUpperInvariant());

            Assert.Equal("ITEM1", await provider.GetValueAsync());
            Assert.Equal("ITEM1", await provider.GetValueAsync());
            provider.Reset();
            Assert.Equal("ITEM2", await provider.GetValueAsync());
        }

        [Fact]
        public void SlidingExpirableTypedMemoryCache_GetsOrAddsRemovesAndTellsEmptiness()
        {
            using (var cache = new SlidingExpirableTypedMemoryCache<string>(TimeSpan.FromMinutes(1)))
            {
                Assert.True(cache.IsEmpty());
                Assert.Equal("a", cache.GetOrAdd("key", () => "a"));
                // The key already holds "a", so the second factory is not called and "a" is
                // returned.
                Assert.Equal("a", cache.GetOrAdd("key", () => "b"));
                Assert.False(cache.IsEmpty());

                cache.Remove("key");
                Assert.True(cache.IsEmpty());
                Assert.Equal("c", cache.GetOrAdd("key", () => "c"));
            }
            var item = new Item();
            using (var cache = new SlidingExpirableTypedMemoryCache<Item>(TimeSpan.FromMinutes(1)))
            {
                cache.GetOrAdd("key", () => item);
                // Either this Remove or disposing the cache must dispose the item, which is
                // checked once both are done.
                cache.Remove("key");
            }
            Assert.True(item.IsDisposed);
        }

        [Fact]
        public void TypedMemoryCache_RetriesAFailedCreation()
        {
            using (var cache = new SlidingExpirableTypedMemoryCache<string>(TimeSpan.FromMinutes(1)))
            {
                var attempts = 0;
                Func<string> flakyCreator = () => ++attempts == 1 ? throw new InvalidOperationException() : "ok";

                // The first attempt throws and the failure is not cached, so the next GetOrAdd
                // calls the factory again and gets "ok". The third call is served from the cache,
                // which leaves exactly two attempts.
                Assert.Throws<InvalidOperationException>(() => cache.GetOrAdd("key", flakyCreator));
                Assert.Equal("ok", cache.GetOrAdd("key", flakyCreator));
                Assert.Equal("ok", cache.GetOrAdd("key", flakyCreator));
                Assert.Equal(2, attempts);
            }
        }

        [Fact]
        public void CachedValueWrapper_ReadsTheValueOnceInTenMinutes()
        {
            var reads = 0;
            // Two reads in a row call the getter only once; the ten-minute period is not waited
            // out here.
            var wrapper = new CachedValueWrapper<int>(() => ++reads);

            Assert.Equal(1, wrapper.Value);
            Assert.Equal(1, wrapper.Value);
            Assert.Equal(1, reads);
        }
    }
}
