using System.Collections.Generic;

namespace Enterprise.Common.ActiveDirectory
{
	/// <summary>
	/// The objects a directory search found: for each one, its attributes by name with their values.
	/// </summary>
	public sealed class QueryResult
	{
		public static readonly QueryResult Empty = new QueryResult(new Dictionary<string, AdPropertyValue[]>[0]);

		public QueryResult(Dictionary<string, AdPropertyValue[]>[] items)
		{
			Items = items;
		}

		public Dictionary<string, AdPropertyValue[]>[] Items { get; }
	}
}
