/*
 * Collects actions that resolve objects eagerly and runs them once, when the container raises
 * ProvidersRegistrationIsComplete. Add must be called before that event; afterwards it throws.
 * After running the actions the initializer unsubscribes, so a second event does nothing.
 */
using System;
using System.Collections.Generic;

namespace Enterprise.Common.LiteContainer.EagerInitialization
{
	public sealed class EagerObjectsInitializer : IEagerObjectsInitializer
	{
		private readonly ILiteContainer _liteContainer;
		private readonly List<Action> _eagerObjectsGetters = new List<Action>();
		private bool _configuringIsComplete;

		public EagerObjectsInitializer(ILiteContainer liteContainer)
		{
			_liteContainer = liteContainer;
			_liteContainer.ProvidersRegistrationIsComplete += Initialize;
		}

		public void Add(Action eagerObjectsGetter)
		{
			CheckConfigurationCompletenessOnNewRegistration();
			_eagerObjectsGetters.Add(eagerObjectsGetter);
		}

		private void CheckConfigurationCompletenessOnNewRegistration()
		{
			if (_configuringIsComplete)
			{
				throw new InvalidOperationException("can not register eager object initialization request as ProvidersRegistrationIsComplete event is already received");
			}
		}

		private void Initialize()
		{
			// Set first, so that an Add made by a getter while the list is running throws instead
			// of changing the list inside the foreach.
			_configuringIsComplete = true;

			foreach (var eagerObjectsGetter in _eagerObjectsGetters)
			{
				eagerObjectsGetter();
			}

			_eagerObjectsGetters.Clear();
			_liteContainer.ProvidersRegistrationIsComplete -= Initialize;
		}
	}
}
