namespace Enterprise.Common.ActiveDirectory
{
	/// <summary>
	/// A kind of directory object; its name is the objectCategory and objectClass that a search filter asks for.
	/// </summary>
	public enum AdMemberType
	{
		User
	}
}
