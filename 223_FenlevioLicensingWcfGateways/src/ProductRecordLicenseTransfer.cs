/*
 * Groups the transfer rules of a product record: a PermanentTransfer flag, a TimeLimitedTransfer
 * element and LicenseTransferOptions, written as child elements in that order.
 */
namespace Fenlevio.LicensingWcf.Gateways
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ProductRecordLicenseTransfer")]
    public class ProductRecordLicenseTransfer
    {
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool PermanentTransfer { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public TimeLimitedTransfer TimeLimitedTransfer { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public LicenseTransferOptions Options { get; set; }

        /// <summary>
        /// Creates both nested objects, so a new record always serializes them, carrying default
        /// false, zero and null values until they are set.
        /// </summary>
        public ProductRecordLicenseTransfer()
        {
            this.Options = new LicenseTransferOptions();
            this.TimeLimitedTransfer = new TimeLimitedTransfer();
        }
    }
}
