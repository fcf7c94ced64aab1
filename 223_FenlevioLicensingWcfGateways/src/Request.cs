/*
 * Models an XML query message: a version string plus a list of records that each identify a
 * product by serial number, key, SedbId and order or company details. QueryRequest turns itself
 * into an XML string with Serialize and is rebuilt by the static Deserialize, both going through
 * one XmlSerializer cached per type.
 */
using System.Collections.Generic;

namespace Fenlevio.LicensingWcf.Gateways
{
    [System.Xml.Serialization.XmlType(AnonymousType = true), System.Runtime.Serialization.DataContractAttribute(Name = "QueryRequest")]
    public class QueryRequest
    {
        /// <summary>
        /// Starting with an empty list lets callers add records at once; XmlSerializer also calls
        /// this constructor, so a message with no record elements deserializes to an empty list,
        /// not null.
        /// </summary>
        public QueryRequest()
        {
            QueryRequestRecords = new List<Fenlevio.LicensingWcf.Gateways.QueryRequestRecord>();
        }

        [System.Xml.Serialization.XmlElement(Order = 0), System.Runtime.Serialization.DataMemberAttribute]
        public string RequestVersion { get; set; }

        /// <summary>
        /// Written as one wrapper element holding a QueryRequestRecord element per entry, after
        /// RequestVersion because of Order 1; null entries get no element of their own.
        /// </summary>
        [System.Xml.Serialization.XmlArray(Order = 1), System.Runtime.Serialization.DataMemberAttribute]
        [System.Xml.Serialization.XmlArrayItem("QueryRequestRecord", IsNullable = false)]
        public List<Fenlevio.LicensingWcf.Gateways.QueryRequestRecord> QueryRequestRecords
        {
            get;
            set;
        }

        /// <summary>
        /// Built on first use and then reused, since creating an XmlSerializer for a type is
        /// costly.
        /// </summary>
        private static System.Xml.Serialization.XmlSerializer _serializer;

        private static System.Xml.Serialization.XmlSerializer Serializer
        {
            get
            {
                if ((_serializer == null))
                {
                    _serializer = new System.Xml.Serialization.XmlSerializer(typeof(Fenlevio.LicensingWcf.Gateways.QueryRequest));
                }
                return _serializer;
            }
        }

        public virtual string Serialize()
        {
            System.IO.StreamReader streamReader = null;
            System.IO.MemoryStream memoryStream = null;

            string xmlString;

            try
            {
                memoryStream = new System.IO.MemoryStream();

                Serializer.Serialize(memoryStream, this);

                // After writing, the stream position sits at its end; without rewinding, ReadToEnd
                // would return an empty string.
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);

                streamReader = new System.IO.StreamReader(memoryStream);

                xmlString = streamReader.ReadToEnd();
            }

            finally
            {
                if (streamReader != null) streamReader.Dispose();
                if (memoryStream != null) memoryStream.Dispose();
            }

            return xmlString;
        }

        /// <summary>
        /// A null argument makes the StringReader constructor throw, and XML that does not match
        /// the type makes Deserialize throw InvalidOperationException.
        /// </summary>
        public static Fenlevio.LicensingWcf.Gateways.QueryRequest Deserialize(string xml)
        {
            System.IO.StringReader stringReader = null;

            try
            {
                stringReader = new System.IO.StringReader(xml);

                return ((Fenlevio.LicensingWcf.Gateways.QueryRequest)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally
            {
                if (stringReader != null) stringReader.Dispose();
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true), System.Runtime.Serialization.DataContractAttribute(Name = "QueryRequestRecord")]
    public class QueryRequestRecord
    {
        /// <summary>
        /// Hidden from editor completion lists only; it is still a serialized element and is
        /// written first.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order = 0), System.Runtime.Serialization.DataMemberAttribute]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public int RecordId { get; set; }
        [System.Xml.Serialization.XmlElement(Order = 1), System.Runtime.Serialization.DataMemberAttribute]
        public string SerialNumber { get; set; }
        [System.Xml.Serialization.XmlElement(Order = 2), System.Runtime.Serialization.DataMemberAttribute]
        public string ProductKey { get; set; }
        /// <summary>
        /// As a value type it is always written, as 0 when unset, while null string properties are
        /// left out of the XML.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order = 3), System.Runtime.Serialization.DataMemberAttribute]
        public uint SedbId { get; set; }
        [System.Xml.Serialization.XmlElement(Order = 4), System.Runtime.Serialization.DataMemberAttribute]
        public string BindingId { get; set; }
        [System.Xml.Serialization.XmlElement(Order = 5), System.Runtime.Serialization.DataMemberAttribute]
        public string ContractNo { get; set; }
        [System.Xml.Serialization.XmlElement(Order = 6), System.Runtime.Serialization.DataMemberAttribute]
        public string OrderNo { get; set; }
        [System.Xml.Serialization.XmlElement(Order = 7), System.Runtime.Serialization.DataMemberAttribute]
        public string CompanyName { get; set; }
    }
}
