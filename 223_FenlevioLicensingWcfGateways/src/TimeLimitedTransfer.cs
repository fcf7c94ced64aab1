/*
 * Maps to a single element with an int Duration attribute and a boolean as its text, so Duration
 * 30 with Value true becomes an element carrying the attribute Duration="30" and the text true.
 */
namespace Fenlevio.LicensingWcf.Gateways
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Runtime.Serialization.DataContractAttribute(Name = "TimeLimitedTransfer")]
    public class TimeLimitedTransfer
    {

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute]
        public int Duration { get; set; }

        [System.Xml.Serialization.XmlTextAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool Value { get; set; }
    }
}
