/*
 * Declares an asynchronous value getter and a Reset method, with no implementation here.
 */
using System.Threading.Tasks;

namespace Enterprise.Common.Utilities
{
    public interface IAsyncCachedValueProvider<TItem>
    {
        Task<TItem> GetValueAsync();

        void Reset();
    }
}
