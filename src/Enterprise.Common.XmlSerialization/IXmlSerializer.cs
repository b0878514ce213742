namespace Enterprise.Common.XmlSerialization
{
    /// <summary>
    /// Writes objects as XML text.
    /// </summary>
    public interface IXmlSerializer
    {
        string Serialize<T>(T value);
    }
}
