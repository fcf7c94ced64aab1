/*
 * Models an acknowledge request and converts it to and from XML text with XmlSerializer. The
 * request holds a version string, one overall status and a list of per-record entries. One
 * XmlSerializer for the type is built on first use and kept in a static field, so every later
 * Serialize and Deserialize call reuses it. The constructor pre-creates the status and the list,
 * so a new object serializes without gaps and callers can Add records without a null check.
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
    [DataContract(Name = "AcknowledgeRequest")]
    public class AcknowledgeRequest 
    {
        /// <summary>
        /// Serializer cache; it stays null until the first Serialize or Deserialize call.
        /// </summary>
        private static XmlSerializer _serializer;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private List<AcknowledgeRequestRecord> _acknowledgeRequestRecordsField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private AcknowledgeRequestStatus _requestStatusField;

        public AcknowledgeRequest()
        {
            _acknowledgeRequestRecordsField = new List<AcknowledgeRequestRecord>();
            _requestStatusField = new AcknowledgeRequestStatus();
        }

        /// <summary>
        /// XmlElement Order fixes the element sequence for XmlSerializer. DataMember has no Order,
        /// so DataContractSerializer uses its own alphabetical order instead.
        /// </summary>
        [DataMember]
        [XmlElement(Order=0)]
        public string RequestVersion
        {
            get;
            set;
        }

        [XmlElement(Order=1)]
        [DataMember]
        public AcknowledgeRequestStatus RequestStatus
        {
            get
            {
                return this._requestStatusField;
            }
            set
            {
                this._requestStatusField = value;
            }
        }

        /// <summary>
        /// Written as an AcknowledgeRequestRecords wrapper with one AcknowledgeRequestRecord
        /// element per item. IsNullable=false means null items are not written as xsi:nil elements.
        /// </summary>
        [XmlArray(Order=2)]
        [XmlArrayItem("AcknowledgeRequestRecord", IsNullable=false)]
        [DataMember]
        public List<AcknowledgeRequestRecord> AcknowledgeRequestRecords 
        {
            get { return _acknowledgeRequestRecordsField; }
            set { _acknowledgeRequestRecordsField = value; }
        }

        private static XmlSerializer Serializer
        {
            get
            {
                if (_serializer == null)
                {
                    _serializer = new XmlSerializer(typeof(AcknowledgeRequest));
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
                // The rewind is required because Serialize leaves the position at the end; without
                // it ReadToEnd would return an empty string.
                memoryStream.Seek(0, SeekOrigin.Begin);
                streamReader = new StreamReader(memoryStream);
                return streamReader.ReadToEnd();
            }
            finally
            {
                // Disposing the reader also closes memoryStream, so the second Dispose does
                // nothing more.
                if (streamReader != null) streamReader.Dispose();
                if (memoryStream != null) memoryStream.Dispose();
            }
        }

        public static AcknowledgeRequest Deserialize(string xml)
        {
            StringReader stringReader = null;
            try
            {
                stringReader = new StringReader(xml);
                // Malformed or mismatched XML makes XmlSerializer throw InvalidOperationException,
                // and a null xml throws in the StringReader constructor.
                return ((AcknowledgeRequest)(Serializer.Deserialize(XmlReader.Create(stringReader))));
            }
            finally
            {
                if (stringReader != null) stringReader.Dispose();
            }
        }
    }
}
