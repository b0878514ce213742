/*
 * Wraps a private MemoryCache named from the item type plus a new GUID, storing each item in a
 * lazy wrapper, with the expiry policy for each entry supplied by the subclass.
 */
using System;
using Enterprise.Common.Threading;

namespace Enterprise.Common.Utilities
{
    public abstract class TypedMemoryCache<TItem> : ITypedMemoryCache<TItem>
    {
        private readonly System.Runtime.Caching.MemoryCache _cache;

        protected abstract System.Runtime.Caching.CacheItemPolicy GetCacheItemPolicy();

        protected TypedMemoryCache()
        {
            _cache = new System.Runtime.Caching.MemoryCache(typeof(TItem).Name + Guid.NewGuid());
        }

        public TItem GetOrAdd(string key, Func<TItem> itemCreator)
        {
            var newCachedValue = new RecoverableLazy<TItem>(itemCreator);
            // AddOrGetExisting returns null when this wrapper was stored and the existing entry
            // otherwise; in that case the new wrapper is dropped unread, so its creator never
            // runs.
            var previousCachedValue = (RecoverableLazy<TItem>)_cache.AddOrGetExisting(key, newCachedValue, GetCacheItemPolicy());

            if (previousCachedValue != null)
            {
                return previousCachedValue.Value;
            }
            
            return newCachedValue.Value;
        }

        public void Remove(string key)
        {
            _cache.Remove(key);
        }

        public bool IsEmpty()
        {
            return _cache.GetCount() == 0;
        }

        public void Dispose()
        {
            _cache.Dispose();
        }
    }
}
