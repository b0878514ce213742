using System;
using System.ServiceModel;
using Enterprise.Common.Services;
using Enterprise.Common.Services.Wcf;

namespace Enterprise.Common
{
	public sealed class RemoteServiceBasedCurrentTimeProvider : CurrentTimeProvider, IDisposable
	{
		private readonly IServiceTimeProvider _remoteTimeController;
		private readonly LocalServiceProvider _remoteProvider;
		private DateTime _lastResult;
		private bool _isInitialized;

		public RemoteServiceBasedCurrentTimeProvider(IWcfServiceEndpointDescriber endpointDescriber)
		{
			_remoteProvider = new LocalServiceProvider(endpointDescriber);
			_remoteTimeController = _remoteProvider.GetService<IServiceTimeProvider>();
		}

		public override DateTime GetCurrentUtcTime()
		{
			try
			{
				_lastResult = _remoteTimeController.GetCurrentUtcTime();
				_isInitialized = true;
			}
			catch (CommunicationException)
			{
				if (!_isInitialized)
				{
					throw;
				}
			}
			return _lastResult;
		}

		public override DateTime ToInternalTime(DateTime externalTime)
		{
			TimeSpan timeSpan = _remoteTimeController.GetCurrentUtcTime().Subtract(DateTime.UtcNow);
			return externalTime.Add(timeSpan);
		}

		public void Dispose()
		{
			_remoteProvider.Dispose();
		}
	}
}
