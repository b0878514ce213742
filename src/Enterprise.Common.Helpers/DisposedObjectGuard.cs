using System;

namespace Enterprise.Common.Helpers
{
	/// <summary>
	/// Runs an object's disposal once; a repeated dispose is ignored when allowed, otherwise it throws <see cref="ObjectDisposedException"/>.
	/// </summary>
	public sealed class DisposedObjectGuard
	{
		private readonly object _owner;
		private readonly bool _allowRepeatedDispose;
		private readonly object _syncRoot = new object();
		private bool _isDisposed;

		public DisposedObjectGuard(object owner, bool allowRepeatedDispose)
		{
			_owner = owner;
			_allowRepeatedDispose = allowRepeatedDispose;
		}

		public void DisposeOnce(Action dispose)
		{
			lock (_syncRoot)
			{
				if (_isDisposed)
				{
					Guard.CheckTrue(_allowRepeatedDispose, () => new ObjectDisposedException(_owner.GetType().Name));
					return;
				}

				_isDisposed = true;
			}

			dispose();
		}
	}
}
