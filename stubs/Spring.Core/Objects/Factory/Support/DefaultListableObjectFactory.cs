// Stand-in for Spring.NET's Spring.Objects.Factory.Support.DefaultListableObjectFactory (Spring.Core):
// singletons registered by name and singletons made from a type on first request; disposes those it made.
using System;
using System.Collections.Generic;

namespace Spring.Objects.Factory.Support
{
	public class DefaultListableObjectFactory : IDisposable
	{
		private readonly Dictionary<string, object> _singletons = new Dictionary<string, object>();
		private readonly Dictionary<string, Type> _definitions = new Dictionary<string, Type>();
		private readonly List<IDisposable> _createdObjects = new List<IDisposable>();

		public void RegisterSingleton(string name, object singletonObject)
		{
			lock (_singletons)
			{
				_singletons[name] = singletonObject;
			}
		}

		public void RegisterObjectDefinition(string name, Type objectType)
		{
			lock (_singletons)
			{
				_definitions[name] = objectType;
			}
		}

		public bool ContainsObject(string name)
		{
			lock (_singletons)
			{
				return _singletons.ContainsKey(name) || _definitions.ContainsKey(name);
			}
		}

		public object GetObject(string name)
		{
			lock (_singletons)
			{
				if (!_singletons.TryGetValue(name, out var result))
				{
					if (!_definitions.TryGetValue(name, out var objectType))
					{
						// A missing name throws InvalidOperationException here; Spring.NET throws
						// NoSuchObjectDefinitionException.
						throw new InvalidOperationException("No object named '" + name + "' is defined.");
					}

					result = Activator.CreateInstance(objectType);
					_singletons[name] = result;
					if (result is IDisposable disposable)
					{
						_createdObjects.Add(disposable);
					}
				}

				return result;
			}
		}

		public void Dispose()
		{
			lock (_singletons)
			{
				_createdObjects.ForEach(o => o.Dispose());
				_createdObjects.Clear();
				_singletons.Clear();
			}
		}
	}
}
