/*
 * Defines XML and WCF data-contract shapes for two exchanges: license activation (a request record
 * and a response) and rehosting (a request and a response). Each record nests two binding
 * sub-objects, and response records also carry a status. Every class has both XmlSerializer and
 * DataContractSerializer attributes, so one object graph can be sent as plain XML or as a WCF data
 * contract. Three root messages (ActivateResponse, RehostRequest and RehostResponse) share one
 * pattern: a lazily built static XmlSerializer, a Serialize method that writes through a memory
 * buffer and returns a string, and a static Deserialize that parses such a string back.
 * Constructors create nested objects and lists up front, so callers can set leaf fields without
 * null checks.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Fenlevio.LicensingWcf.Gateways
{
    /// <summary>
    /// Holds one activation request line. AnonymousType keeps a schema generated from these types
    /// from giving it a named complex type. Unlike the message classes, it has no serializer
    /// helpers of its own.
    /// </summary>
    [XmlType(AnonymousType = true)]
    [DataContractAttribute(Name = "ActivateRequestRecord")]
    public class ActivateRequestRecord
    {
        /// <summary>
        /// These backing fields are private, so XmlSerializer ignores them. DataContractSerializer
        /// reads only members marked DataMember, so only the matching properties reach the wire.
        /// EditorBrowsable Never only hides the fields from IntelliSense.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private ActivateRequestRecordCodeMeter _codeMeterField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private ActivateRequestRecordFlexNet _flexNetField;

        /// <summary>
        /// XmlSerializer calls this public parameterless constructor before it fills members, so
        /// both sub-objects exist even when the incoming XML omits their elements.
        /// DataContractSerializer does not run constructors, so in that path a missing element
        /// leaves the property null.
        /// </summary>
        public ActivateRequestRecord()
        {
            FlexNet = new ActivateRequestRecordFlexNet();
            CodeMeter = new ActivateRequestRecordCodeMeter();
        }


        /// <summary>
        /// Once any member has an XmlElement Order, XmlSerializer requires one on every serialized
        /// member, and it throws when the serializer is built if one is missing.
        /// DataContractSerializer ignores XmlElement, and because no DataMember sets an Order it
        /// writes members alphabetically, so the two formats put elements in different sequences.
        /// EmitDefaultValue = true is the default, so a RecordId of 0 is still written, for example
        /// as &lt;RecordId&gt;0&lt;/RecordId&gt;.
        /// </summary>
        [XmlElement(Order = 0)]
        [DataMember(EmitDefaultValue = true)]
        public Int32 RecordId
        {
            get;
            set;
        }

        /// <summary>
        /// Plain string, and no set of accepted values is enforced here. If it is null,
        /// XmlSerializer leaves the element out, while DataContractSerializer writes a nil element.
        /// </summary>
        [XmlElement(Order = 1)]
        [DataMember(EmitDefaultValue = true)]
        public String ActivationMethod
        {
            get;
            set;
        }

        [XmlElement(Order = 2)]
        [DataMember(EmitDefaultValue = true)]
        public String SerialNumber
        {
            get;
            set;
        }

        [XmlElement(Order = 3)]
        [DataMember(EmitDefaultValue = true)]
        public String ProductKey
        {
            get;
            set;
        }

        /// <summary>
        /// Parsed as a 32-bit integer. Text such as "abc" or "3000000000" in incoming XML makes the
        /// whole deserialization fail, not just this field.
        /// </summary>
        [XmlElement(Order = 4)]
        [DataMember(EmitDefaultValue = true)]
        public Int32 InstallsRequested
        {
            get;
            set;
        }

        [XmlElement(Order = 5)]
        [DataMember(EmitDefaultValue = true)]
        public String Version
        {
            get;
            set;
        }

        /// <summary>
        /// Value types are always written by XmlSerializer, so an unset profile id goes out as 0
        /// rather than being omitted.
        /// </summary>
        [XmlElement(Order = 6)]
        [DataMember(EmitDefaultValue = true)]
        public Int32 SsoProfileId
        {
            get;
            set;
        }

        /// <summary>
        /// Uses an explicit backing field instead of an auto-property. It can still be set to null,
        /// and XmlSerializer then leaves the element out.
        /// </summary>
        [XmlElement(Order = 7)]
        [DataMember(EmitDefaultValue = true)]
        public ActivateRequestRecordCodeMeter CodeMeter
        {
            get
            {
                return this._codeMeterField;
            }
            set
            {
                this._codeMeterField = value;
            }
        }

        [XmlElement(Order = 8)]
        [DataMember(EmitDefaultValue = true)]
        public ActivateRequestRecordFlexNet FlexNet
        {
            get
            {
                return this._flexNetField;
            }
            set
            {
                this._flexNetField = value;
            }
        }
    }

    /// <summary>
    /// Four optional strings for the CodeMeter side of an activation request. None is validated,
    /// and any left null is omitted from the XML.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [DataContractAttribute(Name = "ActivateRequestRecordCodeMeter")]
    public class ActivateRequestRecordCodeMeter
    {
        [XmlElement(Order = 0)]
        [DataMember(EmitDefaultValue = true)]
        public String BindingType
        {
            get;
            set;
        }

        [XmlElement(Order = 1)]
        [DataMember(EmitDefaultValue = true)]
        public String BindingId
        {
            get;
            set;
        }

        [XmlElement(Order = 2)]
        [DataMember(EmitDefaultValue = true)]
        public String BindingName
        {
            get;
            set;
        }
        
        /// <summary>
        /// The request file content travels as element text. XmlSerializer escapes markup
        /// characters, but characters that XML does not allow make the writer throw during
        /// Serialize.
        /// </summary>
        [XmlElement(Order = 3)]
        [DataMember(EmitDefaultValue = true)]
        public String LicenseRequestFile
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Matches the three binding fields of the sibling request class, with Description in place of
    /// a request file.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [DataContractAttribute(Name = "ActivateRequestRecordFlexNet")]
    public class ActivateRequestRecordFlexNet
    {
        [XmlElement(Order = 0)]
        [DataMember(EmitDefaultValue = true)]
        public String BindingType
        {
            get;
            set;
        }

        [XmlElement(Order = 1)]
        [DataMember(EmitDefaultValue = true)]
        public String BindingId
        {
            get;
            set;
        }

        [XmlElement(Order = 2)]
        [DataMember(EmitDefaultValue = true)]
        public String BindingName
        {
            get;
            set;
        }

        [XmlElement(Order = 3)]
        [DataMember(EmitDefaultValue = true)]
        public String Description
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Root activation reply. With no XmlRoot attribute, XmlSerializer expects and writes a root
    /// element named ActivateResponse.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [DataContractAttribute(Name = "ActivateResponse")]
    public class ActivateResponse
    {
        /// <summary>
        /// Only the properties are serialized. These fields just hold the instances the constructor
        /// creates.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private List<ActivateResponseRecord> ActivateResponseRecordsField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private ActivateResponseStatus ResponseStatusField;

        /// <summary>
        /// Status and records list start non-null. An unpopulated response serializes with an empty
        /// status element and an empty ActivateResponseRecords wrapper.
        /// </summary>
        public ActivateResponse()
        {
            ActivateResponseRecordsField = new List<ActivateResponseRecord>();
            ResponseStatusField = new ActivateResponseStatus();
        }

        [XmlElement(Order = 0)]
        [DataMember(EmitDefaultValue = true)]
        public String ResponseVersion
        {
            get;
            set;
        }

        [XmlElement(Order = 1)]
        [DataMember(EmitDefaultValue = true)]
        public ActivateResponseStatus ResponseStatus
        {
            get
            {
                return this.ResponseStatusField;
            }
            set
            {
                this.ResponseStatusField = value;
            }
        }

        /// <summary>
        /// XmlArray wraps the list in an ActivateResponseRecords element, and XmlArrayItem names
        /// each child ActivateResponseRecord. IsNullable = false means a null entry is left out
        /// instead of being written as an xsi:nil element.
        /// </summary>
        [XmlArray(Order = 2)]
        [XmlArrayItem("ActivateResponseRecord", IsNullable = false)]
        [DataMember(EmitDefaultValue = true)]
        public List<ActivateResponseRecord> ActivateResponseRecords
        {
            get
            {
                return this.ActivateResponseRecordsField;
            }
            set
            {
                this.ActivateResponseRecordsField = value;
            }
        }



        /// <summary>
        /// Static fields belong to their declaring class, so this cache is shared by every
        /// ActivateResponse and is separate from the other message classes' caches.
        /// </summary>
        private static XmlSerializer _serializer;
        /// <summary>
        /// Building an XmlSerializer generates serialization code for the type, which is costly.
        /// This property builds it on first access and reuses it afterwards.
        /// </summary>
        private static XmlSerializer Serializer
        {
            get
            {
                if (_serializer == null)
                    _serializer = new XmlSerializer(typeof(ActivateResponse));
                return _serializer;
            }
        }

        /// <summary>
        /// Virtual, so a subclass may change the output. The Stream overload of
        /// XmlSerializer.Serialize writes UTF-8 with an XML declaration, and that text is what the
        /// method returns.
        /// </summary>
        public virtual String Serialize()
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                Serializer.Serialize(memoryStream, this);

                // Writing leaves the stream position at its end. Without rewinding to 0, ReadToEnd
                // would return an empty string.
                memoryStream.Seek(0, SeekOrigin.Begin);
                // StreamReader decodes the buffered bytes and recognises a byte-order mark, so the
                // returned string starts at the XML declaration. Disposing the reader also closes
                // the memory stream.
                using (StreamReader streamReader = new StreamReader(memoryStream))
                {
                    return streamReader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// A null argument makes StringReader throw ArgumentNullException. Malformed XML or a root
        /// element other than ActivateResponse surfaces as an InvalidOperationException from
        /// XmlSerializer. For example,
        /// "&lt;ActivateResponse&gt;&lt;ResponseVersion&gt;1&lt;/ResponseVersion&gt;&lt;/ActivateResponse&gt;"
        /// yields ResponseVersion "1", the constructor-made status with null Code and Text, and no
        /// records.
        /// </summary>
        public static ActivateResponse Deserialize(String xml)
        {
            using (StringReader textReader = new StringReader(xml))
            {
                // Deserialize returns object. The cast holds because the cached serializer was
                // built for ActivateResponse.
                return (ActivateResponse)Serializer.Deserialize(System.Xml.XmlReader.Create(textReader));
            }
        }
    }

    /// <summary>
    /// Code and Text are free strings, and nothing here maps codes to meanings or checks that Text
    /// accompanies Code.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [DataContractAttribute(Name = "ActivateResponseStatus")]
    public class ActivateResponseStatus
    {
        [XmlElement(Order = 0)]
        [DataMember(EmitDefaultValue = true)]
        public String Code
        {
            get;
            set;
        }

        [XmlElement(Order = 1)]
        [DataMember(EmitDefaultValue = true)]
        public String Text
        {
            get;
            set;
        }
    }

    /// <summary>
    /// One result line in an activation reply. Its constructor creates all three nested objects, so
    /// status, CodeMeter and FlexNet parts are never null after construction.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [DataContractAttribute(Name = "ActivateResponseRecord")]
    public class ActivateResponseRecord
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private ActivateResponseRecordCodeMeter _codeMeterField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private ActivateResponseRecordFlexNet _flexNetField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private ActivateResponseRecordStatus RecordStatusField;

        /// <summary>
        /// Unlike the request record, this constructor also sets RecordStatusField directly, which
        /// gives each record its own status object.
        /// </summary>
        public ActivateResponseRecord()
        {
            FlexNet = new ActivateResponseRecordFlexNet();
            CodeMeter = new ActivateResponseRecordCodeMeter();
            RecordStatusField = new ActivateResponseRecordStatus();
        }

        [XmlElement(Order = 0)]
        [DataMember(EmitDefaultValue = true)]
        public Int32 RecordId
        {
            get;
            set;
        }

        /// <summary>
        /// This per-record status is separate from the response-level ResponseStatus, so a reply
        /// can carry a result for each record as well as an overall one.
        /// </summary>
        [XmlElement(Order = 1)]
        [DataMember(EmitDefaultValue = true)]
        public ActivateResponseRecordStatus RecordStatus
        {
            get
            {
                return this.RecordStatusField;
            }
            set
            {
                this.RecordStatusField = value;
            }
        }

        /// <summary>
        /// Unsigned 32-bit, so it accepts 0 to 4294967295. Negative text such as "-1" in incoming
        /// XML makes deserialization fail.
        /// </summary>
        [XmlElement(Order = 2)]
        [DataMember(EmitDefaultValue = true)]
        public UInt32 SedbId
        {
            get;
            set;
        }

        [XmlElement(Order = 3)]
        [DataMember(EmitDefaultValue = true)]
        public String LicenseType
        {
            get;
            set;
        }

        [XmlElement(Order = 4)]
        [DataMember(EmitDefaultValue = true)]
        public String SerialNumber
        {
            get;
            set;
        }

        [XmlElement(Order = 5)]
        [DataMember(EmitDefaultValue = true)]
        public ActivateResponseRecordCodeMeter CodeMeter
        {
            get
            {
                return this._codeMeterField;
            }
            set
            {
                this._codeMeterField = value;
            }
        }

        [XmlElement(Order = 6)]
        [DataMember(EmitDefaultValue = true)]
        public ActivateResponseRecordFlexNet FlexNet
        {
            get
            {
                return this._flexNetField;
            }
            set
            {
                this._flexNetField = value;
            }
        }

        
    }

    /// <summary>
    /// Same Code and Text pair as the response-level status, kept as a distinct type so each
    /// message's schema names stay separate.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [DataContractAttribute(Name = "ActivateResponseRecordStatus")]
    public class ActivateResponseRecordStatus
    {
        [XmlElement(Order = 0)]
        [DataMember(EmitDefaultValue = true)]
        public String Code
        {
            get;
            set;
        }

        [XmlElement(Order = 1)]
        [DataMember(EmitDefaultValue = true)]
        public String Text
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Response-side CodeMeter data. The license file name and update context are returned as
    /// opaque strings.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [DataContractAttribute(Name = "ActivateResponseRecordCodeMeter")]
    public class ActivateResponseRecordCodeMeter
    {
        [XmlElement(Order = 0)]
        [DataMember(EmitDefaultValue = true)]
        public String BindingId
        {
            get;
            set;
        }

        [XmlElement(Order = 1)]
        [DataMember(EmitDefaultValue = true)]
        public String LicenseFileName
        {
            get;
            set;
        }

        [XmlElement(Order = 2)]
        [DataMember(EmitDefaultValue = true)]
        public String LicenseUpdateContext
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Response-side FlexNet data. LicenseText carries the license body inline as element text,
    /// next to its file name.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [DataContractAttribute(Name = "ActivateResponseRecordFlexNet")]
    public class ActivateResponseRecordFlexNet
    {
        [XmlElement(Order = 0)]
        [DataMember(EmitDefaultValue = true)]
        public String BindingType
        {
            get;
            set;
        }

        [XmlElement(Order = 1)]
        [DataMember(EmitDefaultValue = true)]
        public String BindingId
        {
            get;
            set;
        }

        [XmlElement(Order = 2)]
        [DataMember(EmitDefaultValue = true)]
        public String LicenseFileName
        {
            get;
            set;
        }

        [XmlElement(Order = 3)]
        [DataMember(EmitDefaultValue = true)]
        public String LicenseText
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Root rehost request and the only request class here with serializer helpers. Its root
    /// element is RehostRequest.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [DataContractAttribute(Name = "RehostRequest")]
    public class RehostRequest
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private RehostRequestComputerId ComputerIdField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private List<RehostRequestRecord> RehostRequestRecordsField;

        /// <summary>
        /// Creates the computer identity and an empty record list, so a caller can fill ComputerId
        /// fields and add records directly.
        /// </summary>
        public RehostRequest()
        {
            RehostRequestRecordsField = new List<RehostRequestRecord>();
            ComputerIdField = new RehostRequestComputerId();
        }

        [XmlElement(Order = 0)]
        [DataMember(EmitDefaultValue = true)]
        public String RequestVersion
        {
            get;
            set;
        }

        [XmlElement(Order = 1)]
        [DataMember(EmitDefaultValue = true)]
        public RehostRequestComputerId ComputerId
        {
            get
            {
                return this.ComputerIdField;
            }
            set
            {
                this.ComputerIdField = value;
            }
        }

        /// <summary>
        /// Records are wrapped in a RehostRequestRecords element with one RehostRequestRecord child
        /// each. Null entries are skipped.
        /// </summary>
        [XmlArray(Order = 2)]
        [XmlArrayItem("RehostRequestRecord", IsNullable = false)]
        [DataMember(EmitDefaultValue = true)]
        public List<RehostRequestRecord> RehostRequestRecords
        {
            get
            {
                return this.RehostRequestRecordsField;
            }
            set
            {
                this.RehostRequestRecordsField = value;
            }
        }



        /// <summary>
        /// A separate cache from the other message classes, because the serializer is built for
        /// typeof(RehostRequest).
        /// </summary>
        private static XmlSerializer _serializer;
        private static XmlSerializer Serializer
        {
            get
            {
                if (_serializer == null)
                    _serializer = new XmlSerializer(typeof(RehostRequest));
                return _serializer;
            }
        }

        /// <summary>
        /// Same steps as ActivateResponse.Serialize: write UTF-8 to a buffer, rewind, then decode
        /// to a string.
        /// </summary>
        public virtual String Serialize()
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                Serializer.Serialize(memoryStream, this);

                memoryStream.Seek(0, SeekOrigin.Begin);
                using (StreamReader streamReader = new StreamReader(memoryStream))
                {
                    return streamReader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Throws ArgumentNullException for null input, and InvalidOperationException for malformed
        /// XML or a root element other than RehostRequest.
        /// </summary>
        public static RehostRequest Deserialize(String xml)
        {
            using (StringReader textReader = new StringReader(xml))
            {
                return (RehostRequest)Serializer.Deserialize(System.Xml.XmlReader.Create(textReader));
            }
        }
    }

    /// <summary>
    /// Identity of the requesting machine and user, sent once per request rather than per record.
    /// Every field is a plain string; IpAddress in particular is not parsed or checked.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [DataContractAttribute(Name = "RehostRequestComputerId")]
    public class RehostRequestComputerId
    {
        [XmlElement(Order = 0)]
        [DataMember(EmitDefaultValue = true)]
        public String QualifiedDomainName
        {
            get;
            set;
        }

        [XmlElement(Order = 1)]
        [DataMember(EmitDefaultValue = true)]
        public String UserName
        {
            get;
            set;
        }

        [XmlElement(Order = 2)]
        [DataMember(EmitDefaultValue = true)]
        public String IpAddress
        {
            get;
            set;
        }

        [XmlElement(Order = 3)]
        [DataMember(EmitDefaultValue = true)]
        public String ActivationManagerVersion
        {
            get;
            set;
        }
    }

    /// <summary>
    /// One rehost line. Like the other record types, its constructor pre-creates both binding
    /// sub-objects.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [DataContractAttribute(Name = "RehostRequestRecord")]
    public class RehostRequestRecord
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private RehostRequestRecordCodeMeter _codeMeterField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private RehostRequestRecordFlexNet _flexNetField;

        public RehostRequestRecord()
        {
            FlexNet = new RehostRequestRecordFlexNet();
            CodeMeter = new RehostRequestRecordCodeMeter();
        }

        [XmlElement(Order = 0)]
        [DataMember(EmitDefaultValue = true)]
        public Int32 RecordId
        {
            get;
            set;
        }

        [XmlElement(Order = 1)]
        [DataMember(EmitDefaultValue = true)]
        public String SerialNumber
        {
            get;
            set;
        }

        /// <summary>
        /// CurrentActivatedInstalls and InstallToDeactivate are independent integers. Nothing here
        /// checks that one does not exceed the other or that either is non-negative.
        /// </summary>
        [XmlElement(Order = 2)]
        [DataMember(EmitDefaultValue = true)]
        public Int32 CurrentActivatedInstalls
        {
            get;
            set;
        }

        [XmlElement(Order = 3)]
        [DataMember(EmitDefaultValue = true)]
        public Int32 InstallToDeactivate
        {
            get;
            set;
        }

        /// <summary>
        /// Free text. Like the other strings, it is omitted from the XML when null.
        /// </summary>
        [XmlElement(Order = 4)]
        [DataMember(EmitDefaultValue = true)]
        public String Comment
        {
            get;
            set;
        }

        [XmlElement(Order = 5)]
        [DataMember(EmitDefaultValue = true)]
        public Int32 SsoProfileId
        {
            get;
            set;
        }

        [XmlElement(Order = 6)]
        [DataMember(EmitDefaultValue = true)]
        public String RehostMethod
        {
            get;
            set;
        }

        [XmlElement(Order = 7)]
        [DataMember(EmitDefaultValue = true)]
        public RehostRequestRecordCodeMeter CodeMeter
        {
            get
            {
                return this._codeMeterField;
            }
            set
            {
                this._codeMeterField = value;
            }
        }

        [XmlElement(Order = 8)]
        [DataMember(EmitDefaultValue = true)]
        public RehostRequestRecordFlexNet FlexNet
        {
            get
            {
                return this._flexNetField;
            }
            set
            {
                this._flexNetField = value;
            }
        }
    }

    /// <summary>
    /// The request-side CodeMeter record puts SedbId first, as an unsigned value with the same 0 to
    /// 4294967295 range as the response field.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [DataContractAttribute(Name = "RehostRequestRecordCodeMeter")]
    public class RehostRequestRecordCodeMeter
    {
        [XmlElement(Order = 0)]
        [DataMember(EmitDefaultValue = true)]
        public UInt32 SedbId
        {
            get;
            set;
        }

        [XmlElement(Order = 1)]
        [DataMember(EmitDefaultValue = true)]
        public String BindingType
        {
            get;
            set;
        }

        [XmlElement(Order = 2)]
        [DataMember(EmitDefaultValue = true)]
        public String BindingId
        {
            get;
            set;
        }

        /// <summary>
        /// File content is carried as element text, so characters that XML forbids make Serialize
        /// throw.
        /// </summary>
        [XmlElement(Order = 3)]
        [DataMember(EmitDefaultValue = true)]
        public String ContextFile
        {
            get;
            set;
        }
    }

    /// <summary>
    /// The FlexNet side of a rehost identifies the binding and carries RehostCode as an opaque
    /// string.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [DataContractAttribute(Name = "RehostRequestRecordFlexNet")]
    public class RehostRequestRecordFlexNet
    {
        [XmlElement(Order = 0)]
        [DataMember(EmitDefaultValue = true)]
        public String BindingType
        {
            get;
            set;
        }

        [XmlElement(Order = 1)]
        [DataMember(EmitDefaultValue = true)]
        public String BindingId
        {
            get;
            set;
        }

        [XmlElement(Order = 2)]
        [DataMember(EmitDefaultValue = true)]
        public String RehostCode
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Root rehost reply. It mirrors ActivateResponse, with a status, a version string and a
    /// wrapped record list.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [DataContractAttribute(Name = "RehostResponse")]
    public class RehostResponse
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private List<RehostResponseRecord> RehostResponseRecordsField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private RehostResponseStatus ResponseStatusField;

        /// <summary>
        /// Status and an empty record list exist from construction, so an unfilled reply still
        /// serializes with both elements present.
        /// </summary>
        public RehostResponse()
        {
            RehostResponseRecordsField = new List<RehostResponseRecord>();
            ResponseStatusField = new RehostResponseStatus();
        }

        [XmlElement(Order = 0)]
        [DataMember(EmitDefaultValue = true)]
        public String ResponseVersion
        {
            get;
            set;
        }

        [XmlElement(Order = 1)]
        [DataMember(EmitDefaultValue = true)]
        public RehostResponseStatus ResponseStatus
        {
            get
            {
                return this.ResponseStatusField;
            }
            set
            {
                this.ResponseStatusField = value;
            }
        }

        /// <summary>
        /// The list is wrapped in a RehostResponseRecords element with RehostResponseRecord
        /// children, and null entries are not written.
        /// </summary>
        [XmlArray(Order = 2)]
        [XmlArrayItem("RehostResponseRecord", IsNullable = false)]
        [DataMember(EmitDefaultValue = true)]
        public List<RehostResponseRecord> RehostResponseRecords
        {
            get
            {
                return this.RehostResponseRecordsField;
            }
            set
            {
                this.RehostResponseRecordsField = value;
            }
        }



        /// <summary>
        /// Its own cached serializer for typeof(RehostResponse), built on first use.
        /// </summary>
        private static XmlSerializer _serializer;
        private static XmlSerializer Serializer
        {
            get
            {
                if (_serializer == null)
                    _serializer = new XmlSerializer(typeof(RehostResponse));
                return _serializer;
            }
        }

        /// <summary>
        /// Same steps as the other Serialize methods. The rewind before reading is what makes the
        /// returned string non-empty.
        /// </summary>
        public virtual String Serialize()
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                Serializer.Serialize(memoryStream, this);

                memoryStream.Seek(0, SeekOrigin.Begin);
                using (StreamReader streamReader = new StreamReader(memoryStream))
                {
                    return streamReader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Expects a RehostResponse root element. Other roots or malformed XML raise
        /// InvalidOperationException, and null raises ArgumentNullException.
        /// </summary>
        public static RehostResponse Deserialize(String xml)
        {
            using (StringReader textReader = new StringReader(xml))
            {
                return (RehostResponse)Serializer.Deserialize(System.Xml.XmlReader.Create(textReader));
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [DataContractAttribute(Name = "RehostResponseStatus")]
    public class RehostResponseStatus
    {
        [XmlElement(Order = 0)]
        [DataMember(EmitDefaultValue = true)]
        public String Code
        {
            get;
            set;
        }

        [XmlElement(Order = 1)]
        [DataMember(EmitDefaultValue = true)]
        public String Text
        {
            get;
            set;
        }
    }

    /// <summary>
    /// One rehost result. Its constructor creates the status and both binding sub-objects.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [DataContractAttribute(Name = "RehostResponseRecord")]
    public class RehostResponseRecord
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private RehostResponseRecordCodeMeter _codeMeterField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private RehostResponseRecordFlexNet _flexNetField;
        [EditorBrowsable(EditorBrowsableState.Never)]
        private RehostResponseRecordStatus RecordStatusField;

        public RehostResponseRecord()
        {
            FlexNet = new RehostResponseRecordFlexNet();
            CodeMeter = new RehostResponseRecordCodeMeter();
            RecordStatusField = new RehostResponseRecordStatus();
        }

        [XmlElement(Order = 0)]
        [DataMember(EmitDefaultValue = true)]
        public Int32 RecordId
        {
            get;
            set;
        }

        [XmlElement(Order = 1)]
        [DataMember(EmitDefaultValue = true)]
        public RehostResponseRecordStatus RecordStatus
        {
            get
            {
                return this.RecordStatusField;
            }
            set
            {
                this.RecordStatusField = value;
            }
        }

        [XmlElement(Order = 2)]
        [DataMember(EmitDefaultValue = true)]
        public String SerialNumber
        {
            get;
            set;
        }

        /// <summary>
        /// RehostSedbIds is a string while ActivationSedbId is an unsigned integer. Any text is
        /// accepted for the former, and no format is parsed or checked here.
        /// </summary>
        [XmlElement(Order = 3)]
        [DataMember(EmitDefaultValue = true)]
        public String RehostSedbIds
        {
            get;
            set;
        }

        /// <summary>
        /// Unsigned 32-bit. It is written as 0 when unset, and negative input text fails
        /// deserialization.
        /// </summary>
        [XmlElement(Order = 4)]
        [DataMember(EmitDefaultValue = true)]
        public UInt32 ActivationSedbId
        {
            get;
            set;
        }

        [XmlElement(Order = 5)]
        [DataMember(EmitDefaultValue = true)]
        public String LicenseType
        {
            get;
            set;
        }

        [XmlElement(Order = 6)]
        [DataMember(EmitDefaultValue = true)]
        public RehostResponseRecordCodeMeter CodeMeter
        {
            get
            {
                return this._codeMeterField;
            }
            set
            {
                this._codeMeterField = value;
            }
        }

        [XmlElement(Order = 7)]
        [DataMember(EmitDefaultValue = true)]
        public RehostResponseRecordFlexNet FlexNet
        {
            get
            {
                return this._flexNetField;
            }
            set
            {
                this._flexNetField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [DataContractAttribute(Name = "RehostResponseRecordStatus")]
    public class RehostResponseRecordStatus
    {
        [XmlElement(Order = 0)]
        [DataMember(EmitDefaultValue = true)]
        public String Code
        {
            get;
            set;
        }

        [XmlElement(Order = 1)]
        [DataMember(EmitDefaultValue = true)]
        public String Text
        {
            get;
            set;
        }
    }

    /// <summary>
    /// The CodeMeter part of a rehost reply. All five fields are strings that this type carries
    /// without interpreting.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [DataContractAttribute(Name = "RehostResponseRecordCodeMeter")]
    public class RehostResponseRecordCodeMeter
    {
        [XmlElement(Order = 0)]
        [DataMember(EmitDefaultValue = true)]
        public String BindingType
        {
            get;
            set;
        }

        [XmlElement(Order = 1)]
        [DataMember(EmitDefaultValue = true)]
        public String BindingId
        {
            get;
            set;
        }

        [XmlElement(Order = 2)]
        [DataMember(EmitDefaultValue = true)]
        public String Lif
        {
            get;
            set;
        }

        [XmlElement(Order = 3)]
        [DataMember(EmitDefaultValue = true)]
        public String LicenseFileName
        {
            get;
            set;
        }

        [XmlElement(Order = 4)]
        [DataMember(EmitDefaultValue = true)]
        public String LicenseUpdateContext
        {
            get;
            set;
        }
    }

    /// <summary>
    /// The FlexNet part of a rehost reply. TotalInstalls comes first and, being an Int32, is always
    /// written, as 0 when unset.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [DataContractAttribute(Name = "RehostResponseRecordFlexNet")]
    public class RehostResponseRecordFlexNet
    {
        [XmlElement(Order = 0)]
        [DataMember(EmitDefaultValue = true)]
        public Int32 TotalInstalls
        {
            get;
            set;
        }

        [XmlElement(Order = 1)]
        [DataMember(EmitDefaultValue = true)]
        public String BindingType
        {
            get;
            set;
        }

        [XmlElement(Order = 2)]
        [DataMember(EmitDefaultValue = true)]
        public String BindingId
        {
            get;
            set;
        }

        [XmlElement(Order = 3)]
        [DataMember(EmitDefaultValue = true)]
        public String LicenseFileName
        {
            get;
            set;
        }

        [XmlElement(Order = 4)]
        [DataMember(EmitDefaultValue = true)]
        public String LicenseText
        {
            get;
            set;
        }
    }
}
