/*
 * Wraps a provider so that, per thread, the chain of objects being resolved is tracked in a
 * thread-static stack of "Type:Identifier" names, and a failed resolution logs the whole chain
 * once. After one successful resolution a provider stops tracking and only delegates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common.Collections;
using Enterprise.Common.LiteContainer.ObjectProviders;
using Enterprise.Common.Logging;

namespace Enterprise.Common.LiteContainer.Internal
{
	internal sealed class LoggingObjectProvider : IObjectProvider
	{
		private bool _used;
		private readonly IObjectProvider _wrappedObjectProvider;
		private readonly string _objectName;

		private readonly IComponentLogger _logger;

		public LoggingObjectProvider(IObjectProvider wrappedObjectProvider, ObjectProviderDescriptor objectProviderDescriptor, IComponentLogger logger)
		{
			_objectName = string.Format("{0}:{1}", objectProviderDescriptor.Type.Name, objectProviderDescriptor.Identifier);
			_wrappedObjectProvider = wrappedObjectProvider;
		    this._logger = logger;
		}

		public object GetObject()
		{
			// Once a provider has resolved successfully, failures from later calls pass through
			// without being logged by it.
			if (_used)
			{
				return _wrappedObjectProvider.GetObject();
			}

			EnsureNamesStackExists();
			try
			{
				_namesStack.Push(_objectName);

				object result = _wrappedObjectProvider.GetObject();

				_namesStack.Pop();
				_used = true;
				
                return result;
			}
			catch (Exception exception)
			{
				// Nested providers push onto the same stack, so the innermost failure logs every
				// name from itself out to the outermost. It then clears the stack, so outer
				// providers that rethrow the same exception find the stack empty and log nothing.
				LogTheFirstObjectResolvingException(exception);
				throw;
			}
		}

		public void Dispose()
		{
			_wrappedObjectProvider.DisposeIfDisposable();
		}

		private void LogTheFirstObjectResolvingException(Exception exception)
		{
			if (!_namesStack.Any())
			{
				return;
			}

			string objectIdentifiersChainString = _namesStack.JoinToString(Environment.NewLine);

            _logger.WriteError("Error when resolving object: " + Environment.NewLine + objectIdentifiersChainString + 
				Environment.NewLine + "Exception: " + exception + Environment.NewLine + "Full stack trace: " + Environment.StackTrace);
		    _namesStack.Clear();
		}

		[ThreadStatic]
		private static Stack<string> _namesStack;

		private static void EnsureNamesStackExists()
		{
			if (_namesStack == null)
			{
				_namesStack = new Stack<string>();
			}
		}
	}
}
