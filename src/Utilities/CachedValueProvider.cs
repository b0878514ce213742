using System;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;

namespace Enterprise.Common.Utilities
{
    public static class CachedValueProviderFactory
    {
        /// <summary>
        /// Creates a new cached value provider for the given specified cached item creation and verification tactics.
        /// </summary>
        /// <typeparam name="TItem">The type of value to be cached.</typeparam>
        /// <param name="createItem">The factory method used to create a cacheable item.</param>
        /// <param name="checkItem">
        /// The delegate used to check if a cached item is to be reused. If the cached item does not pass verification then
        /// <paramref name="createItem"/> is invoked resulting in a new cached value.
        /// </param>
        /// <param name="onItemCreated">
        /// An optional delegate invoked when a new cacheable item is created (i.e. the old one is replaced).
        /// </param>
        /// <param name="onException">
        /// The delegate used to handle any exceptions during provider operation that may occur during invocation of
        /// <paramref name="createItem"/> or the verification tactics; may be <c>null</c> in which case exceptions that are thrown
        /// are not caught.
        /// </param>
        /// <param name="catchExceptions">
        /// If set to <c>true</c> exceptions that occur during provider operation are caught, and <paramref name="defaultValue"/>
        /// is returned instead. If set to <c>false</c> exceptions are allowed to propagate up; in this case
        /// <paramref name="defaultValue"/> works as an initial value - no assignments to the default value are performed in either
        /// scenario.
        /// </param>
        /// <param name="defaultValue">The initial cache item value.</param>
        public static ICachedValueProvider<TItem> CreateItemProvider<TItem>(
            Func<TItem> createItem,
            [NullIsOk] Func<TItem, bool> checkItem = null,
            [NullIsOk] Action onItemCreated = null,
            [NullIsOk] Action<Exception> onException = null,
            bool catchExceptions = false,
            [NullIsOk] TItem defaultValue = null)
            where TItem : class
        {
            // With GetSelf as the selector the provider returns the cached item itself.
            return CreateItemProvider(createItem, Functions.GetSelf, checkItem, onItemCreated, onException, catchExceptions, defaultValue);
        }

        /// <summary>
        /// Creates a new cached value provider for the given specified cached item creation and verification tactics.
        /// </summary>
        /// <typeparam name="TItem">The type of value to be cached.</typeparam>
        /// <typeparam name="TResult">The type of value returned by the provider (i.e. may differ from cached value type.)</typeparam>
        /// <param name="createItem">The factory method used to create a cacheable item.</param>
        /// <param name="selectItem">Factory method which selects the value to be returned from the cached one.</param>
        /// <param name="checkItem">
        /// The delegate used to check if a cached item is to be reused. If the cached item does not pass verification then
        /// <paramref name="createItem"/> is invoked resulting in a new cached value.
        /// </param>
        /// <param name="onItemCreated">
        /// An optional delegate invoked when a new cacheable item is created (i.e. the old one is replaced).
        /// </param>
        /// <param name="onException">
        /// The delegate used to handle any exceptions during provider operation that may occur during invocation of
        /// <paramref name="createItem"/> or the verification tactics; may be <c>null</c> in which case exceptions that are thrown
        /// are not caught.
        /// </param>
        /// <param name="catchExceptions">
        /// If set to <c>true</c> exceptions that occur during provider operation are caught, and <paramref name="defaultValue"/>
        /// is returned instead. If set to <c>false</c> exceptions are allowed to propagate up; in this case
        /// <paramref name="defaultValue"/> works as an initial value - no assignments to the default value are performed in either
        /// scenario.
        /// </param>
        /// <param name="defaultValue">The initial cache item value.</param>
        public static ICachedValueProvider<TResult> CreateItemProvider<TItem, TResult>(
            Func<TItem> createItem,
            Func<TItem, TResult> selectItem,
            [NullIsOk] Func<TItem, bool> checkItem = null,
            [NullIsOk] Action onItemCreated = null,
            [NullIsOk] Action<Exception> onException = null,
            bool catchExceptions = false,
            [NullIsOk] TItem defaultValue = null)
            where TItem : class
            where TResult : class
        {
            // With no check, a created item is reused until Reset; the defaults also spare null
            // tests on every call.
            checkItem = checkItem ?? Functions.GetTrue;
            onItemCreated = onItemCreated ?? Actions.DoNothing;
            onException = onException ?? Actions.DoNothing;

            // One lock per provider guards item and itemCreated; createItem runs inside it, so
            // concurrent callers wait instead of creating the item twice.
            var itemSyncRoot = new Object();

            var itemCreated = false;
            // itemCreated starts false, so the first call still runs createItem, and a disposable
            // defaultValue is disposed once the new item is in hand.
            var item = defaultValue;

            Func<TItem> ensureItemUpToDate = () =>
            {
                var itemChanged = false;

                try
                {
                    lock (itemSyncRoot)
                    {
                        if (!itemCreated)
                        {
                            // The new item is created before the old one is disposed, so a
                            // throwing createItem leaves the old item in place for the catch
                            // below.
                            var newItem = createItem();
                            item.DisposeIfDisposable();
                            item = newItem;
                            itemCreated = true;
                            itemChanged = true;
                        }
                        else if (!checkItem(item))
                        {
                            // Cleared before creating, so if createItem throws, the next call
                            // retries creation instead of checking the stale item again.
                            itemCreated = false;
                            var newItem = createItem();
                            item.DisposeIfDisposable();
                            item = newItem;
                            itemCreated = true;
                            itemChanged = true;
                        }

                        // selectItem is applied outside this lock.
                        return item;
                    }
                }
                catch (Exception e)
                {
                    // if there is a value remaining in the cache due to a previous (successful) item creation AND
                    // exceptions are being caught return the obtained value without propagating the exception.

                    if (item != null && catchExceptions && !e.IsCriticalException())
                    {
                        // Reached only with a non-null item, catchExceptions set and a
                        // non-critical exception; in every other case onException is not called
                        // and the exception propagates, even with catchExceptions set, while no
                        // item exists yet.
                        onException(e);
                        return item;
                    }

                    // otherwise propagate the exception up

                    throw;
                }
                finally
                {
                    // Runs after the lock is released and only after a successful replacement, so
                    // a failed creation never raises it.
                    if (itemChanged)
                    {
                        onItemCreated();
                    }
                }
            };

            Action reset = () =>
            {
                lock (itemSyncRoot)
                {
                    // Reset only marks the item stale; the next GetValue creates a new one.
                    itemCreated = false;

                    // in case of exceptions if exceptions are caught do not dispose item, as this may cause exceptions;
                    // otherwise dispose the item (and dereference it)

                    if (!catchExceptions)
                    {
                        // With catchExceptions the old item is kept, so a failing re-creation
                        // after Reset still has a value to return.
                        item.DisposeIfDisposable();
                        item = default(TItem);
                    }
                }
            };

            // selectItem runs on every GetValue, outside the lock, and its exceptions are not
            // caught regardless of catchExceptions.
            return new DelegatedCachedValueProvider<TResult>(() => selectItem(ensureItemUpToDate()), reset);
        }

        /// <summary>
        /// Creates a new cached value provider for the given specific create item asynchronous tactics.
        /// </summary>
        /// <typeparam name="TItem">The type of value to be cached.</typeparam>
        /// <typeparam name="TResult">The type of value returned by the provider (i.e. may differ from cached value type.)</typeparam>
        /// <param name="createItemAsync">
        /// The factory method used to asynchronously create a cacheable item.
        /// </param>
        /// <param name="selectItem">Factory method which selects the value to be returned from the cached one.</param>
        /// <param name="checkItem">
        /// The delegate used to check if a cached item is to be reused. If the cached item does not pass verification then
        /// <paramref name="createItemAsync"/> is invoked resulting in a new cached value.
        /// </param>
        /// <param name="onItemCreated">
        /// An optional delegate invoked when a new cacheable item is created (i.e. the old one is replaced).
        /// </param>
        /// <param name="onException">
        /// The delegate used to handle any exceptions during provider operation that may occur during invocation of
        /// <paramref name="createItemAsync"/> or the verification tactics; may be <c>null</c> in which case exceptions that are
        /// thrown are not caught.
        /// </param>
        /// <param name="catchExceptions">
        /// If set to <c>true</c> exceptions that occur during provider operation are caught, and <paramref name="defaultValue"/>
        /// is returned instead. If set to <c>false</c> exceptions are allowed to propagate up; in this case
        /// <paramref name="defaultValue"/> works as an initial value - no assignments to the default value are performed in either
        /// scenario.
        /// </param>
        /// <param name="defaultValue">The initial cache item value.</param>
        public static IAsyncCachedValueProvider<TResult> CreateAsyncItemProvider<TItem, TResult>(
            Func<Task<TItem>> createItemAsync,
            Func<TItem, TResult> selectItem,
            [NullIsOk] Func<TItem, bool> checkItem = null,
            [NullIsOk] Action onItemCreated = null,
            [NullIsOk] Action<Exception> onException = null,
            bool catchExceptions = false,
            [NullIsOk] TItem defaultValue = null)
            where TItem : class
            where TResult : class
        {
            checkItem = checkItem ?? Functions.GetTrue;
            onItemCreated = onItemCreated ?? Actions.DoNothing;
            onException = onException ?? Actions.DoNothing;

            // Calling async methods within lock statement causes deadlocks because the thread
            // that runs before and after an async method can be different. Thus, we use
            // semaphore for our purposes. (SemaphoreSlim can be awaited.)
            var lockSemaphore = new SemaphoreSlim(1);
            
            var itemCreated = false;
            var item = defaultValue;

            Func<Task<TItem>> ensureItemUpToDate = async () =>
            {
                var newItemCreated = false;

                // Awaited before the try, so the Release in finally only runs once the semaphore
                // is actually held.
                await lockSemaphore.WaitAsync();

                try
                {
                    if (!itemCreated)
                    {
                        // Created before the old item is disposed, so a failure keeps the old item
                        // for the catch below.
                        var newItem = await createItemAsync();
                        item.DisposeIfDisposable();
                        item = newItem;
                        itemCreated = true;
                        newItemCreated = true;
                    }
                    else if (!checkItem(item))
                    {
                        // Cleared first, so a throwing createItemAsync makes the next call retry
                        // creation.
                        itemCreated = false;
                        var newItem = await createItemAsync();
                        item.DisposeIfDisposable();
                        item = newItem;
                        itemCreated = true;
                        newItemCreated = true;
                    }

                    return item;
                }
                catch (Exception e)
                {
                    // if there is a value remaining in the cache due to a previous (successful) item creation AND
                    // exceptions are being caught return the obtained value without propagating the exception.

                    if (item != null && catchExceptions && !e.IsCriticalException())
                    {
                        onException(e);

                        return item;
                    }

                    // otherwise propagate the exception up

                    throw;
                }
                finally
                {
                    // Released before onItemCreated: SemaphoreSlim is not reentrant, so a callback
                    // calling GetValueAsync would otherwise wait on itself forever.
                    lockSemaphore.Release();

                    if (newItemCreated)
                    {
                        onItemCreated();
                    }
                }
            };

            Action reset = () =>
            {
                // Reset blocks the calling thread until any running createItemAsync finishes and
                // releases the semaphore.
                lockSemaphore.Wait();

                try
                {
                    itemCreated = false;

                    // in case of exceptions if exceptions are caught do not dispose item, as this may cause exceptions;
                    // otherwise dispose the item (and dereference it)

                    if (!catchExceptions)
                    {
                        // With catchExceptions the old item survives Reset, so a failing
                        // re-creation can still return it.
                        item.DisposeIfDisposable();
                        item = null;
                    }
                }
                finally
                {
                    lockSemaphore.Release();
                }
            };

            // selectItem runs after the semaphore is released, and its exceptions always
            // propagate.
            return
                new DelegatedAsyncCachedValueProvider<TResult>(async () => selectItem(await ensureItemUpToDate()), reset);
        }

        /// <summary>
        /// Adapts the two closures to the interface; all state lives in the closures.
        /// </summary>
        private class DelegatedCachedValueProvider<TItem> : ICachedValueProvider<TItem>
        {
            private readonly Func<TItem> _getValue;
            private readonly Action _reset;

            public DelegatedCachedValueProvider(Func<TItem> getValue, Action reset)
            {
                _getValue = getValue;
                _reset = reset;
            }

            public TItem GetValue() => _getValue();

            public void Reset() => _reset();
        }

        private class DelegatedAsyncCachedValueProvider<TItem> : IAsyncCachedValueProvider<TItem>
        {
            private readonly Func<Task<TItem>> _getValue;
            private readonly Action _reset;

            public DelegatedAsyncCachedValueProvider(Func<Task<TItem>> getValue, Action reset)
            {
                _getValue = getValue;
                _reset = reset;
            }

            public Task<TItem> GetValueAsync() => _getValue();

            public void Reset() => _reset();
        }
    }
}
