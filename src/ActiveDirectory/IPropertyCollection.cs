namespace Enterprise.Common.ActiveDirectory
{
	/// <summary>
	/// The attributes of a directory entry, by attribute name (case does not matter).
	/// </summary>
	public interface IPropertyCollection
	{
		IPropertyValueCollection this[string propertyName] { get; }

		bool Contains(string propertyName);
	}
}
