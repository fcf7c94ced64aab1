/*
 * Holds a Code and Text pair giving one response record's status. Both are plain strings, emitted
 * in that order, and left out of the XML when null.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Fenlevio.LicensingWcf.Gateways
{
    [XmlType(AnonymousType=true)]
    [DataContract(Name = "AcknowledgeResponseRecordStatus")]
    public class AcknowledgeResponseRecordStatus
    {
        [DataMember]
        [XmlElement(Order=0)]
        public string Code
        {
            get;
            set;
        }

        [XmlElement(Order=1)]
        [DataMember]
        public string Text
        {
            get;
            set;
        }
    }
}
