/*
 * Event kinds for directory logging; ProcessingError is the only member.
 */
namespace Enterprise.Common.ActiveDirectory
{
	public enum ActiveDirectoryLoggerEventType
	{
		ProcessingError
	}
}
