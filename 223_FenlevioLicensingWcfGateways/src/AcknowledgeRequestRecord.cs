/*
 * Holds one acknowledge request record: an int RecordId, a status object and an unsigned SedbId,
 * written as XML elements in that order. The constructor creates the status, so it is only null if
 * a caller assigns null.
 */
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Fenlevio.LicensingWcf.Gateways
{
    [XmlType(AnonymousType=true)]
    [DataContract(Name = "AcknowledgeRequestRecord")]
    public class AcknowledgeRequestRecord 
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private AcknowledgeRequestRecordStatus _recordStatusField;

        public AcknowledgeRequestRecord()
        {
            _recordStatusField = new AcknowledgeRequestRecordStatus();
        }

        [DataMember]
        [XmlElement(Order=0)]
        public int RecordId
        {
            get;
            set;
        }

        [XmlElement(Order=1)]
        [DataMember]
        public AcknowledgeRequestRecordStatus RecordStatus
        {
            get
            {
                return this._recordStatusField;
            }
            set
            {
                this._recordStatusField = value;
            }
        }

        /// <summary>
        /// The type is unsigned, so a negative number in incoming XML fails deserialization instead
        /// of being stored.
        /// </summary>
        [DataMember]
        [XmlElement(Order=2)]
        public uint SedbId
        {
            get;
            set;
        }
    }
}
