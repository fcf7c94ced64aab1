/*
 * Carries the overall status of a query response as a code and a text string; QueryResponse writes
 * it as its first child element, and null strings are omitted.
 */
namespace Fenlevio.LicensingWcf.Gateways
{
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Runtime.Serialization.DataContractAttribute(Name = "QueryResponseStatus")]
    public class QueryResponseStatus
    {
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Code { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Text { get; set; }
    }

}
