namespace Enterprise.Common.ActiveDirectory
{
	/// <summary>
	/// The values of one attribute of a directory entry.
	/// </summary>
	public interface IPropertyValueCollection
	{
		/// <summary>
		/// The first value, or null when the attribute has none.
		/// </summary>
		AdPropertyValue Value { get; }

		AdPropertyValue[] Values { get; }
	}
}
