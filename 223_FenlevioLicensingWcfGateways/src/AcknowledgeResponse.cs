/*
 * Models an acknowledge response and turns it into XML text, or back, using a lazily built
 * XmlSerializer that is cached in a static field. The response carries a version string, one
 * overall status and a list of per-record results. The constructor creates the status and the list
 * up front, so serializing a fresh object never meets nulls and records can be added at once.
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
    [DataContract(Name = "AcknowledgeResponse")]
    public class AcknowledgeResponse
    {
        /// <summary>
        /// Holds the shared serializer after the first Serialize or Deserialize call.
        /// </summary>
        private static XmlSerializer _serializer;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private List<AcknowledgeResponseRecord> _acknowledgeResponseRecordsField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private AcknowledgeResponseStatus _responseStatusField;

        public AcknowledgeResponse()
        {
            _acknowledgeResponseRecordsField = new List<AcknowledgeResponseRecord>();
            _responseStatusField = new AcknowledgeResponseStatus();
        }

        /// <summary>
        /// Order values set XmlSerializer element order only; DataContractSerializer sorts these
        /// DataMember names alphabetically.
        /// </summary>
        [DataMember]
        [XmlElement(Order=0)]
        public string ResponseVersion
        {
            get;
            set;
        }

        [XmlElement(Order=1)]
        [DataMember]
        public AcknowledgeResponseStatus ResponseStatus
        {
            get
            {
                return this._responseStatusField;
            }
            set
            {
                this._responseStatusField = value;
            }
        }

        /// <summary>
        /// Serialized as an AcknowledgeResponseRecords wrapper holding AcknowledgeResponseRecord
        /// elements; null entries get no xsi:nil element.
        /// </summary>
        [XmlArray(Order=2)]
        [XmlArrayItem("AcknowledgeResponseRecord", IsNullable=false)]
        [DataMember]
        public List<AcknowledgeResponseRecord> AcknowledgeResponseRecords 
        {
            get { return _acknowledgeResponseRecordsField; }
            set { _acknowledgeResponseRecordsField = value; }
        }

        private static XmlSerializer Serializer
        {
            get
            {
                if (_serializer == null)
                {
                    _serializer = new XmlSerializer(typeof(AcknowledgeResponse));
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
                // Serialize leaves the stream at its end, so this rewind is what lets ReadToEnd
                // return the XML rather than an empty string.
                memoryStream.Seek(0, SeekOrigin.Begin);
                streamReader = new StreamReader(memoryStream);
                return streamReader.ReadToEnd();
            }
            finally
            {
                // The reader closes memoryStream when disposed, so the following Dispose adds
                // nothing.
                if (streamReader != null) streamReader.Dispose();
                if (memoryStream != null) memoryStream.Dispose();
            }
        }

        public static AcknowledgeResponse Deserialize(string xml)
        {
            StringReader stringReader = null;
            try
            {
                stringReader = new StringReader(xml);
                // Throws InvalidOperationException for XML that does not match this type, and
                // ArgumentNullException from StringReader when xml is null.
                return ((AcknowledgeResponse)(Serializer.Deserialize(XmlReader.Create(stringReader))));
            }
            finally
            {
                if (stringReader != null) stringReader.Dispose();
            }
        }
    }
}
