/*
 * Wraps an availability request that carries only a RequestVersion string, and converts it to and
 * from XML. Serialize writes into a memory stream and reads the text back, while Deserialize
 * parses a string into a new instance. Both use one XmlSerializer for this type, created the first
 * time either method runs and reused afterwards.
 */
namespace Fenlevio.LicensingWcf.Gateways
{
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Runtime.Serialization.DataContractAttribute(Name = "IsAvailableRequest")]
    public class IsAvailableRequest
    {
        private static System.Xml.Serialization.XmlSerializer _serializer;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        [DataMember]
        public string RequestVersion { get; set; }

        private static System.Xml.Serialization.XmlSerializer Serializer
        {
            get
            {
                if (_serializer == null)
                    _serializer = new System.Xml.Serialization.XmlSerializer(typeof(IsAvailableRequest));
                return _serializer;
            }
        }

        public virtual string Serialize()
        {
            System.IO.StreamReader streamReader = null;
            System.IO.MemoryStream memoryStream = null;
            try
            {
                memoryStream = new System.IO.MemoryStream();
                Serializer.Serialize(memoryStream, this);
                // Moves back to position zero so ReadToEnd sees everything the serializer wrote.
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                streamReader = new System.IO.StreamReader(memoryStream);
                return streamReader.ReadToEnd();
            }
            finally
            {
                // The reader is released before the stream it wraps; each is checked for null
                // because an exception can occur before it is created.
                if (streamReader != null)
                    streamReader.Dispose();
                if (memoryStream != null)
                    memoryStream.Dispose();
            }
        }

        public static IsAvailableRequest Deserialize(string xml)
        {
            System.IO.StringReader stringReader = null;
            try
            {
                stringReader = new System.IO.StringReader(xml);
                // A null xml throws from the StringReader constructor; XML that does not match
                // this type makes XmlSerializer throw InvalidOperationException.
                return ((IsAvailableRequest)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally
            {
                if (stringReader != null)
                    stringReader.Dispose();
            }
        }
    }
}
