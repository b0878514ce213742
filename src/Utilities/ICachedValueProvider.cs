/*
 * Declares a value getter and a Reset; TItem is covariant, so it can serve as a provider of a base
 * type.
 */
namespace Enterprise.Common.Utilities
{
    public interface ICachedValueProvider<out TItem>
    {
        TItem GetValue();

        void Reset();
    }
}
