/*
 * Holds the body of an activation request and converts it to XML text and back with XmlSerializer.
 * A caller fills RequestVersion, the machine details in ComputerId and the ActivateRequestRecords
 * list, then calls Serialize; the receiving side passes that text to Deserialize. Both methods
 * share one serializer that is built on first use, kept in a static field and reused by every
 * later call.
 */
namespace Fenlevio.LicensingWcf.Gateways
{
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ActivateRequest")]
    public class ActivateRequest
    {
        /// <summary>
        /// Backing store for Serializer; it stays null until the first Serialize or Deserialize
        /// call.
        /// </summary>
        private static System.Xml.Serialization.XmlSerializer _serializer;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private List<ActivateRequestRecord> _activateRequestRecordsField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private ActivateRequestComputerId _computerIdField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string RequestVersion { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public ActivateRequestComputerId ComputerId
        {
            get { return this._computerIdField; }
            set { this._computerIdField = value; }
        }

        /// <summary>
        /// Written as an ActivateRequestRecords wrapper element with one ActivateRequestRecord
        /// child per list entry; because IsNullable is false, null entries are left out instead of
        /// being written as nil elements.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute(Order = 2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("ActivateRequestRecord", IsNullable = false)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public List<ActivateRequestRecord> ActivateRequestRecords
        {
            get { return this._activateRequestRecordsField; }
            set { this._activateRequestRecordsField = value; }
        }

        private static System.Xml.Serialization.XmlSerializer Serializer
        {
            get
            {
                if (_serializer == null)
                    _serializer = new System.Xml.Serialization.XmlSerializer(typeof(ActivateRequest));
                return _serializer;
            }
        }

        /// <summary>
        /// Both members start non-null, so callers can add records and set machine fields at once.
        /// XmlSerializer also builds objects through this constructor, so a document that lacks
        /// those elements still yields an empty list and an empty ComputerId.
        /// </summary>
        public ActivateRequest()
        {
            this._activateRequestRecordsField = new List<ActivateRequestRecord>();
            this._computerIdField = new ActivateRequestComputerId();
        }

        public virtual string Serialize()
        {
            System.IO.StreamReader streamReader = null;
            System.IO.MemoryStream memoryStream = null;
            try
            {
                memoryStream = new System.IO.MemoryStream();
                Serializer.Serialize(memoryStream, this);
                // Rewinds to the start; without this the reader would begin at the end of the
                // written XML and return an empty string.
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                streamReader = new System.IO.StreamReader(memoryStream);
                return streamReader.ReadToEnd();
            }
            finally
            {
                if (streamReader != null)
                    streamReader.Dispose();
                if (memoryStream != null)
                    memoryStream.Dispose();
            }
        }

        public static ActivateRequest Deserialize(string xml)
        {
            System.IO.StringReader stringReader = null;
            try
            {
                stringReader = new System.IO.StringReader(xml);
                // A null xml makes the StringReader constructor throw, and XML that does not match
                // this type makes XmlSerializer throw InvalidOperationException; the finally block
                // releases the reader in both cases.
                return ((ActivateRequest)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally
            {
                if (stringReader != null)
                    stringReader.Dispose();
            }
        }
    }
}
