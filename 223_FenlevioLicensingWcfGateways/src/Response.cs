/*
 * Models the XML messages of a rehost confirmation exchange, plus a standalone license record.
 * RehostConfirmationRequest carries a version, computer identity, an overall status and per-record
 * entries; RehostConfirmationResponse returns a status and per-record results that also hold
 * binding details. Only these two top-level types serialize themselves: Serialize writes the
 * object to a string and the static Deserialize parses one back, each through its own lazily
 * cached XmlSerializer. Request and response records share RecordId, SedbId, SerialNumber,
 * RehostSedbIds and ActivationSedbId at the same Order positions.
 */
using System.Collections.Generic;

namespace Fenlevio.LicensingWcf.Gateways
{
    /// <summary>
    /// Four string elements in the order BindingType, BindingId, LicenseFileName, LicenseText; it
    /// has no Serialize or Deserialize of its own, and null strings are left out of the XML.
    /// </summary>
    [System.Xml.Serialization.XmlType(AnonymousType = true), System.Runtime.Serialization.DataContractAttribute(Name = "RefreshResponseRecordFlexNet")]
    public class RefreshResponseRecordFlexNet
    {
        [System.Runtime.Serialization.DataMemberAttribute(), System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string BindingType { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(), System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string BindingId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(), System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string LicenseFileName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(), System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string LicenseText { get; set; }
    }

    [System.Xml.Serialization.XmlType(AnonymousType = true), System.Runtime.Serialization.DataContractAttribute(Name = "RehostConfirmationRequest")]
    public class RehostConfirmationRequest
    {
        /// <summary>
        /// Pre-creating the list and both nested objects means callers can fill fields without null
        /// checks. XmlSerializer calls this constructor, so absent elements leave empty objects;
        /// DataContractSerializer does not run constructors, so under it missing members stay null.
        /// </summary>
        public RehostConfirmationRequest()
        {
            RehostConfirmationRequestRecords = new List<RehostConfirmationRequestRecord>();
            RequestStatus = new RehostConfirmationRequestStatus();
            ComputerId = new RehostConfirmationRequestComputerId();
        }

        [System.Runtime.Serialization.DataMemberAttribute(), System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string RequestVersion { get; set; }
        /// <summary>
        /// Order 1 and 2 place ComputerId before RequestStatus in the XML; the DataMember
        /// attributes carry no Order, so DataContractSerializer sorts these members alphabetically
        /// instead.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(), System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public RehostConfirmationRequestComputerId ComputerId
        {
            get;
            set;
        }
        [System.Runtime.Serialization.DataMemberAttribute(), System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public RehostConfirmationRequestStatus RequestStatus
        {
            get;
            set;
        }
        /// <summary>
        /// Serialized as a wrapper element with one RehostConfirmationRequestRecord child per
        /// entry; null entries get no child.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(), System.Xml.Serialization.XmlArrayAttribute(Order = 3), System.Xml.Serialization.XmlArrayItemAttribute("RehostConfirmationRequestRecord", IsNullable = false)]
        public List<RehostConfirmationRequestRecord> RehostConfirmationRequestRecords
        {
            get;
            set;
        }

        /// <summary>
        /// Each message class keeps its own cached serializer, since an XmlSerializer is bound to
        /// the single type passed to it.
        /// </summary>
        private static System.Xml.Serialization.XmlSerializer serializer;

        private static System.Xml.Serialization.XmlSerializer Serializer
        {
            get
            {
                if ((serializer == null))
                {
                    serializer = new System.Xml.Serialization.XmlSerializer(typeof(RehostConfirmationRequest));
                }
                return serializer;
            }
        }

        /// <summary>
        /// Serializes into a MemoryStream, rewinds it and reads it back as text; the StreamReader
        /// decodes the bytes the serializer wrote, giving the whole document as one string.
        /// </summary>
        public virtual string Serialize()
        {
            System.IO.StreamReader streamReader = null;
            System.IO.MemoryStream memoryStream = null;

            string xmlString;

            try
            {
                memoryStream = new System.IO.MemoryStream();

                Serializer.Serialize(memoryStream, this);

                // Rewinding is required; the position after writing is at the end and ReadToEnd
                // would yield nothing.
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);

                streamReader = new System.IO.StreamReader(memoryStream);

                xmlString = streamReader.ReadToEnd();
            }

            finally
            {
                // Disposing the reader also closes the stream; the second Dispose call is harmless
                // because disposing a MemoryStream more than once is allowed.
                if (streamReader != null) streamReader.Dispose();
                if (memoryStream != null) memoryStream.Dispose();
            }

            return xmlString;
        }

        /// <summary>
        /// Inverse of Serialize: the root element must match what XmlSerializer expects for this
        /// type, otherwise Deserialize throws InvalidOperationException; a null string throws from
        /// the StringReader constructor.
        /// </summary>
        public static RehostConfirmationRequest Deserialize(string xml)
        {
            System.IO.StringReader stringReader = null;

            try
            {
                stringReader = new System.IO.StringReader(xml);

                return ((RehostConfirmationRequest)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally
            {
                if (stringReader != null) stringReader.Dispose();
            }
        }
    }

    /// <summary>
    /// Identity of the requesting machine and user as four strings, each omitted from the XML when
    /// null.
    /// </summary>
    [System.Xml.Serialization.XmlType(AnonymousType = true), System.Runtime.Serialization.DataContractAttribute(Name = "RehostConfirmationRequestComputerId")]
    public class RehostConfirmationRequestComputerId
    {
        [System.Xml.Serialization.XmlElement(Order = 0), System.Runtime.Serialization.DataMemberAttribute]
        public string QualifiedDomainName { get; set; }

        [System.Xml.Serialization.XmlElement(Order = 1), System.Runtime.Serialization.DataMemberAttribute]
        public string UserName { get; set; }

        [System.Xml.Serialization.XmlElement(Order = 2), System.Runtime.Serialization.DataMemberAttribute]
        public string IpAddress { get; set; }

        [System.Xml.Serialization.XmlElement(Order = 3), System.Runtime.Serialization.DataMemberAttribute]
        public string ActivationManagerVersion { get; set; }
    }

    /// <summary>
    /// Overall status of the request as a code and text pair, separate from the per-record status.
    /// </summary>
    [System.Xml.Serialization.XmlType(AnonymousType = true), System.Runtime.Serialization.DataContractAttribute(Name = "RehostConfirmationRequestStatus")]
    public class RehostConfirmationRequestStatus
    {
        [System.Xml.Serialization.XmlElement(Order = 0), System.Runtime.Serialization.DataMemberAttribute]
        public string Code { get; set; }

        [System.Xml.Serialization.XmlElement(Order = 1), System.Runtime.Serialization.DataMemberAttribute]
        public string Text { get; set; }
    }

    /// <summary>
    /// One entry per item to confirm; the numeric SedbId and ActivationSedbId are always written,
    /// as 0 if unset.
    /// </summary>
    [System.Xml.Serialization.XmlType(AnonymousType = true), System.Runtime.Serialization.DataContractAttribute(Name = "RehostConfirmationRequestRecord")]
    public class RehostConfirmationRequestRecord
    {
        /// <summary>
        /// Ensures RecordStatus is not null after construction, so its Code and Text can be set
        /// directly.
        /// </summary>
        public RehostConfirmationRequestRecord()
        {
            RecordStatus = new RehostConfirmationRequestRecordStatus();
        }

        [System.Xml.Serialization.XmlElement(Order = 0), System.Runtime.Serialization.DataMemberAttribute]
        public int RecordId { get; set; }
        [System.Xml.Serialization.XmlElement(Order = 1), System.Runtime.Serialization.DataMemberAttribute]
        public RehostConfirmationRequestRecordStatus RecordStatus
        {
            get;
            set;
        }
        [System.Xml.Serialization.XmlElement(Order = 2), System.Runtime.Serialization.DataMemberAttribute]
        public uint SedbId { get; set; }
        [System.Xml.Serialization.XmlElement(Order = 3), System.Runtime.Serialization.DataMemberAttribute]
        public string SerialNumber { get; set; }
        /// <summary>
        /// Held as a single string rather than a list; nothing here splits or checks its contents.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order = 4), System.Runtime.Serialization.DataMemberAttribute]
        public string RehostSedbIds { get; set; }
        [System.Xml.Serialization.XmlElement(Order = 5), System.Runtime.Serialization.DataMemberAttribute]
        public uint ActivationSedbId { get; set; }
    }

    [System.Xml.Serialization.XmlType(AnonymousType = true), System.Runtime.Serialization.DataContractAttribute(Name = "RehostConfirmationRequestRecordStatus")]
    public class RehostConfirmationRequestRecordStatus
    {
        [System.Xml.Serialization.XmlElement(Order = 0), System.Runtime.Serialization.DataMemberAttribute]
        public string Code { get; set; }

        [System.Xml.Serialization.XmlElement(Order = 1), System.Runtime.Serialization.DataMemberAttribute]
        public string Text { get; set; }
    }

    /// <summary>
    /// Response counterpart of RehostConfirmationRequest with the same serialize and deserialize
    /// pattern, but without computer identity.
    /// </summary>
    [System.Xml.Serialization.XmlType(AnonymousType = true), System.Runtime.Serialization.DataContractAttribute(Name = "RehostConfirmationResponse")]
    public class RehostConfirmationResponse
    {
        /// <summary>
        /// As with the request, prepared objects keep ResponseStatus and the record list non-null
        /// after construction.
        /// </summary>
        public RehostConfirmationResponse()
        {
            RehostConfirmationResponseRecords = new List<RehostConfirmationResponseRecord>();
            ResponseStatus = new RehostConfirmationResponseStatus();
        }

        [System.Xml.Serialization.XmlElement(Order = 0), System.Runtime.Serialization.DataMemberAttribute]
        public string ResponseVersion { get; set; }
        [System.Xml.Serialization.XmlElement(Order = 1), System.Runtime.Serialization.DataMemberAttribute]
        public RehostConfirmationResponseStatus ResponseStatus
        {
            get;
            set;
        }

        /// <summary>
        /// Written after ResponseStatus as a wrapper element with one
        /// RehostConfirmationResponseRecord child per non-null entry.
        /// </summary>
        [System.Xml.Serialization.XmlArray(Order = 2), System.Runtime.Serialization.DataMemberAttribute]
        [System.Xml.Serialization.XmlArrayItem("RehostConfirmationResponseRecord", IsNullable = false)]
        public List<RehostConfirmationResponseRecord> RehostConfirmationResponseRecords
        {
            get;
            set;
        }


        /// <summary>
        /// Cached apart from the request's serializer and built on first access to Serializer.
        /// </summary>
        private static System.Xml.Serialization.XmlSerializer serializer;

        private static System.Xml.Serialization.XmlSerializer Serializer
        {
            get
            {
                if ((serializer == null))
                {
                    serializer = new System.Xml.Serialization.XmlSerializer(typeof(RehostConfirmationResponse));
                }
                return serializer;
            }
        }

        /// <summary>
        /// Same stream round trip as the request's Serialize: write, rewind to the start, read all
        /// text.
        /// </summary>
        public virtual string Serialize()
        {
            System.IO.StreamReader streamReader = null;
            System.IO.MemoryStream memoryStream = null;

            string xmlString;

            try
            {
                memoryStream = new System.IO.MemoryStream();

                Serializer.Serialize(memoryStream, this);

                // Without this rewind the returned string would be empty.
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
        /// Parses text produced by Serialize or an equivalent document; XML that does not match
        /// this type throws InvalidOperationException.
        /// </summary>
        public static RehostConfirmationResponse Deserialize(string xml)
        {
            System.IO.StringReader stringReader = null;

            try
            {
                stringReader = new System.IO.StringReader(xml);

                // The XmlReader wraps the StringReader, which the finally block disposes once the
                // cast result has been produced.
                return ((RehostConfirmationResponse)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally
            {
                if (stringReader != null) stringReader.Dispose();
            }
        }
    }

    [System.Xml.Serialization.XmlType(AnonymousType = true), System.Runtime.Serialization.DataContractAttribute(Name = "RehostConfirmationResponseStatus")]
    public class RehostConfirmationResponseStatus
    {
        [System.Xml.Serialization.XmlElement(Order = 0), System.Runtime.Serialization.DataMemberAttribute]
        public string Code { get; set; }

        [System.Xml.Serialization.XmlElement(Order = 1), System.Runtime.Serialization.DataMemberAttribute]
        public string Text { get; set; }
    }

    /// <summary>
    /// Result for one confirmed item: the same identifying fields as
    /// RehostConfirmationRequestRecord in the same order, followed by binding details at Order 6.
    /// </summary>
    [System.Xml.Serialization.XmlType(AnonymousType = true), System.Runtime.Serialization.DataContractAttribute(Name = "RehostConfirmationResponseRecord")]
    public class RehostConfirmationResponseRecord
    {
        /// <summary>
        /// Both nested objects exist after construction, so a freshly built record serializes its
        /// status and binding elements even when their strings are unset.
        /// </summary>
        public RehostConfirmationResponseRecord()
        {
            FlexNet = new RehostConfirmationResponseRecordFlexNet();
            RecordStatus = new RehostConfirmationResponseRecordStatus();
        }

        [System.Xml.Serialization.XmlElement(Order = 0), System.Runtime.Serialization.DataMemberAttribute]
        public int RecordId { get; set; }
        [System.Xml.Serialization.XmlElement(Order = 1), System.Runtime.Serialization.DataMemberAttribute]
        public RehostConfirmationResponseRecordStatus RecordStatus
        {
            get;
            set;
        }
        /// <summary>
        /// Value-typed ids are always emitted, so an unset id is written as 0 rather than left out.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order = 2), System.Runtime.Serialization.DataMemberAttribute]
        public uint SedbId { get; set; }
        [System.Xml.Serialization.XmlElement(Order = 3), System.Runtime.Serialization.DataMemberAttribute]
        public string SerialNumber { get; set; }
        [System.Xml.Serialization.XmlElement(Order = 4), System.Runtime.Serialization.DataMemberAttribute]
        public string RehostSedbIds { get; set; }
        [System.Xml.Serialization.XmlElement(Order = 5), System.Runtime.Serialization.DataMemberAttribute]
        public uint ActivationSedbId { get; set; }
        [System.Xml.Serialization.XmlElement(Order = 6), System.Runtime.Serialization.DataMemberAttribute]
        public RehostConfirmationResponseRecordFlexNet FlexNet
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Per-record status code and text, separate from the message-level ResponseStatus.
    /// </summary>
    [System.Xml.Serialization.XmlType(AnonymousType = true), System.Runtime.Serialization.DataContractAttribute(Name = "RehostConfirmationResponseRecordStatus")]
    public class RehostConfirmationResponseRecordStatus
    {
        [System.Xml.Serialization.XmlElement(Order = 0), System.Runtime.Serialization.DataMemberAttribute]
        public string Code { get; set; }

        [System.Xml.Serialization.XmlElement(Order = 1), System.Runtime.Serialization.DataMemberAttribute]
        public string Text { get; set; }
    }

    /// <summary>
    /// Binding details returned per record: the first two fields of RefreshResponseRecordFlexNet,
    /// without the license file name and text.
    /// </summary>
    [System.Xml.Serialization.XmlType(AnonymousType = true), System.Runtime.Serialization.DataContractAttribute(Name = "RehostConfirmationResponseRecordFlexNet")]
    public class RehostConfirmationResponseRecordFlexNet
    {
        [System.Xml.Serialization.XmlElement(Order = 0), System.Runtime.Serialization.DataMemberAttribute]
        public string BindingType { get; set; }
        [System.Xml.Serialization.XmlElement(Order = 1), System.Runtime.Serialization.DataMemberAttribute]
        public string BindingId { get; set; }
    }
}
