using System;
using System.Runtime.Caching;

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
                RemovedCallback = args => args.CacheItem.DisposeIfDisposable()
            };
        }

        protected override CacheItemPolicy GetCacheItemPolicy()
        {
            return _itemCachePolicy;
        }
    }
}
