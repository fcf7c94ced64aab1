/*
 * Holds the registration block of a query response record as fourteen string elements ordered 0 to
 * 13, with the same layout as the contact block except that it has no comments field. Null
 * properties are left out of the XML, so on reading an absent element stays null, while an empty
 * element becomes an empty string.
 */
namespace Fenlevio.LicensingWcf.Gateways
{
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Runtime.Serialization.DataContractAttribute(Name = "QueryResponseRegistration")]
    public class QueryResponseRegistration
    {
        /// <summary>
        /// Order governs XmlSerializer only. Without Order on DataMember, DataContractSerializer
        /// sorts these members by name, which puts R_AddressLine1 first rather than R_Bpid.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string R_Bpid { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string R_Company { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string R_AddressLine1 { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string R_AddressLine2 { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string R_City { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string R_State { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string R_Zip { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string R_Country { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string R_CountryCode { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string R_FirstName { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string R_LastName { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 11)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string R_Phone { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 12)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string R_Email { get; set; }

        /// <summary>
        /// A new member placed after this one needs Order 14, because XmlSerializer throws
        /// InvalidOperationException when some element members have an Order and others do not.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order = 13)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string R_Fax { get; set; }
    }
}
