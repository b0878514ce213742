/*
 * Creates its object on the first GetObject, keeps it and disposes it together with the provider;
 * reads after creation skip the lock.
 */
using System;

namespace Enterprise.Common.LiteContainer.ObjectProviders
{
	public sealed class SingletonObjectProvider : ObjectProviderBase, IDisposable
	{
		private object _instance;
		private bool _isDisposed = false;
		private bool _initializationIsInProgress; // simple recurrency check

		public event Action<object> ObjectCreated = Actions.DoNothing<object>;
		public event Action<object> ObjectDisposing = Actions.DoNothing<object>;

		private readonly object _syncRoot = new object();

		public SingletonObjectProvider(Func<object> createObject) : base(createObject)
		{
		}

		public override object GetObject()
		{
			object currentInstance = _instance;
			if (currentInstance != null)
			{ // no lock if object is already instantiated
				return currentInstance;
			}

			bool objectIsCreated = false;
			lock (_syncRoot)
			{
				if (_instance == null)
				{
					// Monitor locks are reentrant, so if CreateObject asks this same provider
					// again on the same thread, that call gets here with the flag set and the
					// guard fails instead of recursing. A CreateObject that throws leaves
					// _instance null, so the next call tries again.
					Guard.CheckFalse(_initializationIsInProgress, "_initializationIsInProgress");

					_initializationIsInProgress = true;
					try
					{
						_instance = CreateObject();
					}
					finally
					{
						_initializationIsInProgress = false;
					}

					objectIsCreated = true;
				}
				currentInstance = _instance;
			}

			if (objectIsCreated)
			{
				// Raised outside the lock, and only by the thread that created the instance.
				ObjectCreated(currentInstance);
			}

			return currentInstance;
		}

		public void Dispose()
		{
			if (_isDisposed)
			{
				return;
			}

			_isDisposed = true;

			if (_instance != null)
			{
				ObjectDisposing(_instance);
			}

			var disposable = _instance as IDisposable;

			if (disposable == null)
			{
				return;
			}

			disposable.Dispose();
		}
	}
}
