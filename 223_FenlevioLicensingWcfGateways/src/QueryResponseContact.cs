/*
 * Holds the contact block of a query response record as fifteen string elements, written in the
 * sequence fixed by their Order values 0 to 14. XmlSerializer leaves out an element whose property
 * is null and writes an empty element for an empty string. On reading, therefore, a missing
 * element gives null and an empty one gives an empty string.
 */
namespace Fenlevio.LicensingWcf.Gateways
{
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Runtime.Serialization.DataContractAttribute(Name = "QueryResponseContact")]
    public class QueryResponseContact
    {
        /// <summary>
        /// These Order values govern XmlSerializer only. DataMember has no Order here, so
        /// DataContractSerializer writes the members in alphabetical order, which puts
        /// C_AddressLine1 first instead of C_Bpid.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string C_Bpid { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string C_CompanyName { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string C_AddressLine1 { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string C_AddressLine2 { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string C_City { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string C_State { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string C_Zip { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string C_Country { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string C_CountryCode { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string C_FirstName { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string C_LastName { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 11)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string C_Phone { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 12)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string C_Email { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order = 13)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string C_Fax { get; set; }
        /// <summary>
        /// A new member placed after this one needs Order 15, because XmlSerializer throws
        /// InvalidOperationException when some element members have an Order and others do not.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order = 14)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string C_Comments { get; set; }
    }
}
