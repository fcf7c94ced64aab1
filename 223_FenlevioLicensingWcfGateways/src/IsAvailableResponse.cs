/*
 * Models an availability reply and converts it to and from XML text with a lazily cached static
 * XmlSerializer. The reply carries a version, the server time, an availability flag, the latest
 * and earliest activation manager version strings, and a list of per-language downloads. Only the
 * download list is created in the constructor, so the string properties stay null, and are left
 * out of the XML, until set.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Fenlevio.LicensingWcf.Gateways
{
    [XmlType(AnonymousType=true)]
    [DataContract(Name = "IsAvailableResponse")]
    public class IsAvailableResponse
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private List<IsAvailableResponseLanguage> _downloadField;
        private static XmlSerializer _serializer;

        [DataMember]
        [XmlElement(Order=0)]
        public string ResponseVersion
        {
            get;
            set;
        }

        /// <summary>
        /// XmlSerializer writes this as xs:dateTime text; the value's Kind decides whether an
        /// offset or Z appears.
        /// </summary>
        [XmlElement(Order=1)]
        [DataMember]
        public DateTime ServerTime
        {
            get;
            set;
        }

        /// <summary>
        /// A missing element deserializes to false, the bool default.
        /// </summary>
        [DataMember]
        [XmlElement(Order = 2)]
        public bool IsAvailable
        {
            get;
            set;
        }

        [DataMember]
        [XmlElement(Order = 3)]
        public string LatestActivationManagerVersion
        {
            get;
            set;
        }

        [DataMember]
        [XmlElement(Order = 4)]
        public string EarliestActivationManagerVersion
        {
            get;
            set;
        }

        public IsAvailableResponse()
        {
            _downloadField = new List<IsAvailableResponseLanguage>();
        }

        /// <summary>
        /// Written as a Download wrapper with one Language element per entry; null entries are not
        /// written as nil elements.
        /// </summary>
        [XmlArray(Order=5)]
        [XmlArrayItem("Language", IsNullable=false)]
        [DataMember]
        public List<IsAvailableResponseLanguage> Download 
        {
            get { return _downloadField; }
            set { _downloadField = value; }
        }

        private static XmlSerializer Serializer
        {
            get
            {
                if (_serializer == null)
                {
                    _serializer = new XmlSerializer(typeof(IsAvailableResponse));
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
                // Rewinding after Serialize is needed, or ReadToEnd returns an empty string.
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

        public static IsAvailableResponse Deserialize(string xml)
        {
            StringReader stringReader = null;
            try
            {
                stringReader = new StringReader(xml);
                // Mismatched or malformed XML makes the serializer throw
                // InvalidOperationException.
                return ((IsAvailableResponse)(Serializer.Deserialize(XmlReader.Create(stringReader))));
            }
            finally
            {
                if (stringReader != null) stringReader.Dispose();
            }
        }
    }
}
