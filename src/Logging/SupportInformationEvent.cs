/*
 * Enumeration with one member, SupportInformation.
 */
namespace Enterprise.Common.Logging
{
    public enum SupportInformationEvent
    {
        SupportInformation
    }
}
