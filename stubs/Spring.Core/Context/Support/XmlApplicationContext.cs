// Stand-in for Spring.NET's Spring.Context.Support.XmlApplicationContext (Spring.Core): reads only
// <objects><object id=".." type=".."/></objects> (singletons made on first request) from "file://" locations;
// a relative file is looked for in the application's base directory, as Spring does.
using System;
using System.IO;
using System.Xml.Linq;

namespace Spring.Context.Support
{
	public class XmlApplicationContext : StaticApplicationContext
	{
		private const string FileProtocol = "file://";

		public XmlApplicationContext(string name, bool caseSensitive, IApplicationContext parentContext, params string[] configurationLocations)
			: base(parentContext)
		{
			Name = name;
			foreach (var location in configurationLocations)
			{
				foreach (var objectElement in XDocument.Load(ResolvePath(location)).Root.Elements())
				{
					if (objectElement.Name.LocalName == "object")
					{
						ObjectFactory.RegisterObjectDefinition(
							(string)objectElement.Attribute("id"),
							Type.GetType((string)objectElement.Attribute("type"), true));
					}
				}
			}
		}

		public string Name { get; }

		private static string ResolvePath(string location)
		{
			var path = location.StartsWith(FileProtocol, StringComparison.OrdinalIgnoreCase) ? location.Substring(FileProtocol.Length) : location;
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
		}
	}
}
