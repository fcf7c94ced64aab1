/*
 * Holds five firm-code settings, each a string written as an XML attribute of the Options element.
 * Settings such as AllowActivateOnVM are kept as text rather than bool, so the class stores
 * whatever string arrives, and a null property simply leaves its attribute out.
 */
namespace Fenlevio.LicensingWcf.Gateways
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ProductRecordFirmCodeOptions")]
    public class ProductRecordFirmCodeOptions
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string FirmItemText { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string CmActLicenseID { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string CmActName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string AllowActivateOnVM { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string SmartBindToleranceLevel { get; set; }
    }
}
