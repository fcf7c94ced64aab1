/*
 * Holds one acknowledge response record: an int RecordId, a status object created by the
 * constructor, and an unsigned SedbId, written as elements in that order.
 */
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Fenlevio.LicensingWcf.Gateways
{
    [XmlType(AnonymousType=true)]
    [DataContract(Name = "AcknowledgeResponseRecord")]
    public class AcknowledgeResponseRecord 
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private AcknowledgeResponseRecordStatus _recordStatusField;

        public AcknowledgeResponseRecord()
        {
            _recordStatusField = new AcknowledgeResponseRecordStatus();
        }

        [XmlElement(Order=0)]
        [DataMember]
        public int RecordId
        {
            get;
            set;
        }

        [XmlElement(Order = 1)]
        [DataMember]
        public AcknowledgeResponseRecordStatus RecordStatus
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
        /// Because the type is uint, negative text in the XML cannot be read and deserialization
        /// throws.
        /// </summary>
        [XmlElement(Order=2)]
        [DataMember]
        public uint SedbId
        {
            get;
            set;
        }
    }
}
