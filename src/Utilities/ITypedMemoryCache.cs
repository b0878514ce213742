/*
 * Declares keyed get-or-create with a factory delegate, removal by key and an emptiness check, on
 * a disposable cache.
 */
using System;

namespace Enterprise.Common.Utilities
{
    public interface ITypedMemoryCache<TItem> : IDisposable
    {
        TItem GetOrAdd(string key, Func<TItem> itemCreator);

        void Remove(string key);

        bool IsEmpty();
    }
}
