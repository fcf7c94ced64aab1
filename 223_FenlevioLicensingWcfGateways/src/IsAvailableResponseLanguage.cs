/*
 * Describes one downloadable language entry: a name, a URL and file information, all unvalidated
 * strings written in that order.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Fenlevio.LicensingWcf.Gateways
{
    [XmlType(AnonymousType=true)]
    [DataContract(Name = "IsAvailableResponseLanguage")]
    public class IsAvailableResponseLanguage
    {
        [XmlElement(Order=0)]
        [DataMember]
        public string Name
        {
            get;
            set;
        }

        [XmlElement(Order=1)]
        [DataMember]
        public string Url
        {
            get;
            set;
        }

        [DataMember]
        [XmlElement(Order = 2)]
        public string FileInformation
        {
            get;
            set;
        }
    }
}
