/*
 * Describes transfer permissions as attributes on a single element whose text content is Value.
 * The four string flags appear as attributes only when they are not null. TransferDepth is an int,
 * so it is always written, as 0 when unset, and Value becomes the element's inner text.
 */
namespace Fenlevio.LicensingWcf.Gateways
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Runtime.Serialization.DataContractAttribute(Name = "LicenseTransferOptions")]
    public class LicenseTransferOptions
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string CmDongleToCmDongle { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string CmDongleToCmAct { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string CmActToCmDongle { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string CmActToCmAct { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute]
        public int TransferDepth { get; set; }

        /// <summary>
        /// XmlText puts this string directly inside the element, next to the attributes above,
        /// instead of in a child element.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Value { get; set; }
    }
}
