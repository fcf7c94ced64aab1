/*
 * Declares the serialized shape of a query response: a status, a version string and a list of
 * response records. Its backing fields and its Serialize and Deserialize methods are in the other
 * part of this partial class.
 */
namespace Fenlevio.LicensingWcf.Gateways
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Runtime.Serialization.DataContractAttribute(Name = "QueryResponse")]
    public partial class QueryResponse
    {
        [DataMember]
        [XmlElement(Order = 1)]
        public string ResponseVersion { get; set; }

        /// <summary>
        /// Order 0 puts ResponseStatus first in the XML, even though it is declared after
        /// ResponseVersion, whose Order is 1.
        /// </summary>
        [XmlElement(Order = 0)]
        [DataMember]
        public QueryResponseStatus ResponseStatus
        {
            get { return this._queryResponseStatusField; }
            set { this._queryResponseStatusField = value; }
        }

        [DataMember]
        [XmlArray(Order = 2)]
        [XmlArrayItem("QueryResponseRecord", IsNullable = false)]
        public List<QueryResponseRecord> QueryResponseRecords
        {
            get { return this._queryResponseRecordsField; }
            set { this._queryResponseRecordsField = value; }
        }

        public QueryResponse()
        {
            this._queryResponseRecordsField = new List<QueryResponseRecord>();
            this._queryResponseStatusField = new QueryResponseStatus();
        }
    }
}
