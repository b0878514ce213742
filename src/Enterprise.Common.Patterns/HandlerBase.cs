using System;

namespace Enterprise.Common.Patterns
{
	/// <summary>
	/// A handler turning an item into a result; it handles only the items it says it can handle.
	/// </summary>
	[Serializable]
	public abstract class HandlerBase<TIn, TOut>
	{
		public abstract bool CanHandle(TIn item);

		public TOut Handle(TIn item)
		{
			if (!CanHandle(item))
				throw new ArgumentException(string.Format("{0} cannot handle item '{1}'", GetType().Name, item), nameof(item));

			return GuardedHandle(item);
		}

		/// <summary>
		/// Handles an item for which <see cref="CanHandle"/> returned true.
		/// </summary>
		protected abstract TOut GuardedHandle(TIn item);
	}
}
