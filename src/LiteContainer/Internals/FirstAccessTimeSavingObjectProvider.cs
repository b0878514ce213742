/*
 * Wraps another provider and stamps its first successful GetObject with a number from a counter
 * shared by all instances. FirstAccessTime therefore ranks providers by the order of their first
 * use rather than by clock time.
 */
using System.Threading;
using Enterprise.Common.LiteContainer.ObjectProviders;
using Enterprise.Common.Threading;

namespace Enterprise.Common.LiteContainer.Internal
{
	[Concurrent]
	internal sealed class FirstAccessTimeSavingObjectProvider : IObjectProvider
	{
		private const long ZeroTime = long.MinValue;
		private long _firstAccessTime = ZeroTime;
		private readonly IObjectProvider _wrappedObjectProvider;

		public FirstAccessTimeSavingObjectProvider(IObjectProvider wrappedObjectProvider)
		{
			_wrappedObjectProvider = wrappedObjectProvider;
		}

		public long FirstAccessTime
		{
			get
			{
                return Interlocked.Read(ref _firstAccessTime);
			}
		}

		public object GetObject()
		{
			object result = _wrappedObjectProvider.GetObject();
			if (_firstAccessTime == ZeroTime)
			{
                // The unlocked check can let two threads both get here. CompareExchange keeps only
                // the first stamp, and the losing thread's counter value is just skipped.
                var newFirstAccessTime = Interlocked.Increment(ref _timeCounter);
                Interlocked.CompareExchange(ref _firstAccessTime, newFirstAccessTime, ZeroTime);
			}
			return result;
		}

		public void Dispose()
		{
			_wrappedObjectProvider.DisposeIfDisposable();
		}

	    private static long _timeCounter = long.MinValue;
	}
}
