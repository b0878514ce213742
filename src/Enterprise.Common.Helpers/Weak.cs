using System;
using System.Reflection;

namespace Enterprise.Common.Helpers
{
	public static class Weak
	{
		/// <summary>
		/// A handler that holds the target of <paramref name="handler"/> weakly: once the target is collected, the handler does nothing,
		/// so that subscribing to a long-lived event does not keep the target alive.
		/// </summary>
		public static EventHandler EventHandler(EventHandler handler)
		{
			var method = handler.Method;
			if (handler.Target == null)
			{
				return handler;
			}

			var target = new WeakReference(handler.Target);
			return (sender, args) =>
			{
				var liveTarget = target.Target;
				if (liveTarget != null)
				{
					method.Invoke(liveTarget, new[] { sender, args });
				}
			};
		}
	}
}
