using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace SELDALOR.MSP.XamlConfig.Base
{
    /// <summary>
    /// Loads one package XML file into the object of its generated (xsd) class.
    /// </summary>
    public interface IXmlObjectLoader<T>
    {
        T LoadXmlObject(string file);
    }

    public static class XmlObjectLoaderExtension
    {
        /// <summary>
        /// Deserializes the file into T, with DTDs and external entities turned off.
        /// </summary>
        public static T CreateInstance<T>(this IXmlObjectLoader<T> loader, string file)
        {
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (var stream = File.OpenRead(file))
            using (var reader = XmlReader.Create(stream, settings))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
