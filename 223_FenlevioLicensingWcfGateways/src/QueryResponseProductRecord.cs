/*
 * Describes one product version inside a query response record: numeric and text identifiers, a
 * list of binding types, and nested license transfer and firm code blocks. The constructor
 * allocates the list and both nested objects, so a new instance serializes a full tree with
 * default values instead of omitting those parts.
 */
namespace Fenlevio.LicensingWcf.Gateways
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Runtime.Serialization.DataContractAttribute(Name = "QueryResponseProductRecord")]
    public class QueryResponseProductRecord
    {
        /// <summary>
        /// Id and LcId are ints, so they are always written and come back as 0 when left unset,
        /// which cannot be told apart from a real zero.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public int Id { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Version { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string ActivationType { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public int LcId { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string LicenseType { get; set; }

        /// <summary>
        /// Serialized as a BindingTypes element with one BindingType child per string; an empty
        /// list still produces an empty wrapper element.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute(Order = 5)]
        [System.Xml.Serialization.XmlArrayItemAttribute("BindingType", IsNullable = false)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public List<string> BindingTypes { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public ProductRecordLicenseTransfer LicenseTransfer { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public ProductRecordFirmCode FirmCode { get; set; }

        public QueryResponseProductRecord()
        {
            this.BindingTypes = new List<string>();
            this.LicenseTransfer = new ProductRecordLicenseTransfer();
            this.FirmCode = new ProductRecordFirmCode();
        }
    }
}
