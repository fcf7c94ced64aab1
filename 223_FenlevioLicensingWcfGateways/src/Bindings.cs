/*
 * Wraps a list of BindingRecord entries and converts it to and from XML text. XmlSerializer does
 * the work, created on first use and cached in a static field for all later calls. The constructor
 * creates an empty list, so a fresh object serializes as an empty wrapper and accepts Add calls
 * directly.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Fenlevio.LicensingWcf.Gateways
{
    [XmlType(AnonymousType=true)]
    [DataContract(Name = "Bindings")]
    public class Bindings
    {
        private static XmlSerializer _serializer;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private List<BindingRecord> _bindingRecordsField;

        public Bindings()
        {
            _bindingRecordsField = new List<BindingRecord>();
        }

        /// <summary>
        /// Without an XmlArray attribute, XmlSerializer uses its defaults: a BindingRecords wrapper
        /// holding one BindingRecord element per item.
        /// </summary>
        [DataMember]
        public List<BindingRecord> BindingRecords 
        {
            get { return _bindingRecordsField; }
            set { _bindingRecordsField = value; }
        }

        private static XmlSerializer Serializer
        {
            get
            {
                if (_serializer == null)
                {
                    _serializer = new XmlSerializer(typeof(Bindings));
                }
                return _serializer;
            }
        }

        public virtual string Serialize()
        {
            StreamReader streamReader = null;
            MemoryStream memoryStream = null;
            try
            {
                memoryStream = new MemoryStream();
                Serializer.Serialize(memoryStream, this);
                // Without this rewind, ReadToEnd would start at the end of the stream and return
                // nothing.
                memoryStream.Seek(0, SeekOrigin.Begin);
                streamReader = new StreamReader(memoryStream);
                return streamReader.ReadToEnd();
            }
            finally
            {
                if (streamReader != null) streamReader.Dispose();
                if (memoryStream != null) memoryStream.Dispose();
            }
        }

        public static Bindings Deserialize(string xml)
        {
            StringReader stringReader = null;
            try
            {
                stringReader = new StringReader(xml);
                // Input that does not match the expected structure raises
                // InvalidOperationException from the serializer.
                return ((Bindings)(Serializer.Deserialize(XmlReader.Create(stringReader))));
            }
            finally
            {
                if (stringReader != null) stringReader.Dispose();
            }
        }
    }
}
