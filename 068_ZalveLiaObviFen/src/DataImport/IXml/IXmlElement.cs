namespace ZalveLia.ObviFen.DataImport.IXml
{
    /// <summary>
    /// An element of the XML exchange model (implemented through <see cref="Xml.XmlBase"/>).
    /// </summary>
    public interface IXmlElement
    {
    }
}
