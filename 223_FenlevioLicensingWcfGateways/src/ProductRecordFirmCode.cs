/*
 * Pairs an unsigned numeric code, written as an attribute, with an Options child element; the
 * constructor creates Options, so on a new instance it is never null and it appears in serialized
 * output unless a caller sets it to null.
 */
namespace Fenlevio.LicensingWcf.Gateways
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ProductRecordFirmCode")]
    public class ProductRecordFirmCode
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.Runtime.Serialization.DataMemberAttribute]
        public uint Code { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public ProductRecordFirmCodeOptions Options { get; set; }

        public ProductRecordFirmCode()
        {
            this.Options = new ProductRecordFirmCodeOptions();
        }
    }
}
