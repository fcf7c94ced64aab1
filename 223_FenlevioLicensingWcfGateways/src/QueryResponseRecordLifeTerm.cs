/*
 * Describes the time span of a record's license: a type string, activation and expiration times
 * and a day count. No value is derived from another, so TermDays is not computed from the two
 * DateTime values, and an unset time serializes as DateTime.MinValue.
 */
namespace Fenlevio.LicensingWcf.Gateways
{
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Runtime.Serialization.DataContractAttribute(Name = "QueryResponseRecordLifeTerm")]
    public class QueryResponseRecordLifeTerm
    {
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Type { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public System.DateTime ActivationTime { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public System.DateTime ExpirationTime { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public int TermDays { get; set; }

    }
}
