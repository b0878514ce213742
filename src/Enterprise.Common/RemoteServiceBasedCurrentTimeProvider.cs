/*
 * Current time provider that asks a remote IServiceTimeProvider, reached through a
 * LocalServiceProvider that it owns and releases in Dispose.
 */
using System;
using System.ServiceModel;
using Enterprise.Common.Services;
using Enterprise.Common.Services.Wcf;

namespace Enterprise.Common
{
	public sealed class RemoteServiceBasedCurrentTimeProvider : CurrentTimeProvider, IDisposable
	{
		private readonly IServiceTimeProvider _remoteTimeProvider;
		private readonly LocalServiceProvider _remoteProvider;
		private DateTime _lastResult;
		private bool _isInitialized;

		public RemoteServiceBasedCurrentTimeProvider(IWcfServiceEndpointDescriber endpointDescriber)
		{
			_remoteProvider = new LocalServiceProvider(endpointDescriber);
			_remoteTimeProvider = _remoteProvider.GetService<IServiceTimeProvider>();
		}

		public override DateTime GetCurrentUtcTime()
		{
			try
			{
				_lastResult = _remoteTimeProvider.GetCurrentUtcTime();
				_isInitialized = true;
			}
			catch (CommunicationException)
			{
				// After one successful call, communication failures return the last good reading;
				// before any success they rethrow.
				if (!_isInitialized)
				{
					throw;
				}
			}
			return _lastResult;
		}

		public override DateTime ToInternalTime(DateTime externalTime)
		{
			// The offset is remote UTC now minus local UTC now: remote 12:00:05 against local
			// 12:00:00 adds five seconds. Failures here propagate.
			TimeSpan remoteTimeOffset = _remoteTimeProvider.GetCurrentUtcTime().Subtract(DateTime.UtcNow);
			return externalTime.Add(remoteTimeOffset);
		}

		public void Dispose()
		{
			_remoteProvider.Dispose();
		}
	}
}
