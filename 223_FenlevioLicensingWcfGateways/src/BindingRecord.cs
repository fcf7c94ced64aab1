/*
 * Holds one binding entry as four strings: type, id, name and license request file, written in
 * that order. BindingType here is free text, and nothing in this class checks it against the
 * BindingType enum.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Fenlevio.LicensingWcf.Gateways
{
    [XmlType(AnonymousType=true)]
    [DataContract(Name = "BindingRecord")]
    public class BindingRecord 
    {
        [DataMember]
        [XmlElement(Order=0)]
        public string BindingType
        {
            get;
            set;
        }

        [DataMember]
        [XmlElement(Order=1)]
        public string BindingId
        {
            get;
            set;
        }

        [DataMember]
        [XmlElement(Order=2)]
        public string BindingName
        {
            get;
            set;
        }

        [DataMember]
        [XmlElement(Order=3)]
        public string LicenseRequestFile
        {
            get;
            set;
        }

    }
}
