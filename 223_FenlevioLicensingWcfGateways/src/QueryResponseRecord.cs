/*
 * Represents one entitlement record in a query response, with flat fields for catalog, order,
 * contract, install counts and rehost data, plus nested status, life term, product version,
 * contact and registration parts. Each nested part has a private backing field hidden from
 * IntelliSense, and the constructor fills all five, so a new record never starts with a null
 * child. XmlSerializer writes the members as child elements in Order 0 to 25. That sequence is
 * part of the XML shape, so a new member needs its own Order value.
 */
namespace Fenlevio.LicensingWcf.Gateways
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Runtime.Serialization.DataContractAttribute(Name = "QueryResponseRecord")]
    public class QueryResponseRecord
    {
        /// <summary>
        /// These private fields are not serialized themselves; XmlSerializer reads only public
        /// properties, and DataContractSerializer reads only members marked DataMember.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private QueryResponseContact _queryResponseContactField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private QueryResponseRecordLifeTerm _queryResponseRecordLifeTermField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private List<QueryResponseProductRecord> _productVersionsField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private QueryResponseRecordStatus _queryResponseRecordStatusField;

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private QueryResponseRegistration _queryResponseRegistrationField;

        /// <summary>
        /// RecordId and the other int members are value types, so XmlSerializer always writes them
        /// and an unset one appears as 0.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public int RecordId { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public QueryResponseRecordStatus RecordStatus
        {
            get { return this._queryResponseRecordStatusField; }
            set { this._queryResponseRecordStatusField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string CatalogNumber { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string CatalogDescription { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string SdrsId { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Version { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public int ProductVersionId { get; set; }

        /// <summary>
        /// An unset DateTime is DateTime.MinValue and is still written, so a record built without
        /// this date round-trips as MinValue rather than being absent. The value's Kind decides
        /// whether a Z suffix, a local offset or no zone is written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public System.DateTime SupportEndDate { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string IbaseNo { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string OrderNo { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string ContractNo { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 11)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string ContractShipEmail { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 12)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public int GracePeriod { get; set; }

        /// <summary>
        /// TotalInstalls, UsedInstalls and AvailableInstalls are each stored as received, and
        /// nothing here keeps them consistent; for example, 10 total and 4 used does not set
        /// AvailableInstalls to 6.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order = 13)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public int TotalInstalls { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 14)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public int UsedInstalls { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 15)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public int AvailableInstalls { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 16)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Status { get; set; }

        /// <summary>
        /// Status, SapStatus and RecordStatus are independent values, and the class does not tie
        /// any of them to the others.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order = 17)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string SapStatus { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 18)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string DownloadUrl { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 19)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public string EntitlementType { get; set; }

        /// <summary>
        /// Like SupportEndDate, this DateTime is always serialized, and an unset value is written
        /// as MinValue.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order = 20)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public System.DateTime RehostResetDate { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 21)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public int NumberOfRehost { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Order = 22)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public QueryResponseRecordLifeTerm LifeTerm
        {
            get { return this._queryResponseRecordLifeTermField; }
            set { this._queryResponseRecordLifeTermField = value; }
        }

        /// <summary>
        /// Written as a ProductVersions wrapper whose children are QueryResponseProductRecord
        /// elements; null entries are skipped because IsNullable is false.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute(Order = 23)]
        [System.Xml.Serialization.XmlArrayItemAttribute("QueryResponseProductRecord", IsNullable = false)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public List<QueryResponseProductRecord> ProductVersions
        {
            get { return this._productVersionsField; }
            set { this._productVersionsField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 24)]
        [System.Runtime.Serialization.DataMemberAttribute]

        public QueryResponseContact Contact
        {
            get { return this._queryResponseContactField; }
            set { this._queryResponseContactField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 25)]
        [System.Runtime.Serialization.DataMemberAttribute]
        public QueryResponseRegistration Registration
        {
            get { return this._queryResponseRegistrationField; }
            set { this._queryResponseRegistrationField = value; }
        }

        /// <summary>
        /// Fills every nested part, so callers can set values such as Contact.C_Email right after
        /// construction. XmlSerializer calls this constructor too, so a document that lacks one of
        /// these elements still yields an empty object rather than null. DataContractSerializer
        /// does not run constructors, so on that path any missing part stays null.
        /// </summary>
        public QueryResponseRecord()
        {
            this._queryResponseRegistrationField = new QueryResponseRegistration();
            this._queryResponseContactField = new QueryResponseContact();
            this._productVersionsField = new List<QueryResponseProductRecord>();
            this._queryResponseRecordLifeTermField = new QueryResponseRecordLifeTerm();
            this._queryResponseRecordStatusField = new QueryResponseRecordStatus();

        }
    }
}
