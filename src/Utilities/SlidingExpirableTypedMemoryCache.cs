/*
 * Typed memory cache whose entries expire after going unused for a fixed interval, and whose
 * already-built values are disposed once their entry leaves the cache.
 */
using System;
using System.Runtime.Caching;
using Enterprise.Common.Threading;

namespace Enterprise.Common.Utilities
{
    public class SlidingExpirableTypedMemoryCache<TItem> : TypedMemoryCache<TItem>
    {
        private readonly CacheItemPolicy _itemCachePolicy;

        public SlidingExpirableTypedMemoryCache(TimeSpan slidingExpiration)
        {
            _itemCachePolicy = new CacheItemPolicy
            {
                SlidingExpiration = slidingExpiration,
                RemovedCallback = args =>
                {
                    var cachedValue = (RecoverableLazy<TItem>)args.CacheItem.Value;
                    // Only a value that was actually built is disposed; reading Value on an
                    // unbuilt entry would run the creator just to dispose its result.
                    if (cachedValue.IsValueCreated)
                    {
                        cachedValue.Value.DisposeIfDisposable();
                    }
                }
            };
        }

        protected override CacheItemPolicy GetCacheItemPolicy()
        {
            return _itemCachePolicy;
        }
    }
}
