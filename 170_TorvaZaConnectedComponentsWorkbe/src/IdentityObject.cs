namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.ComponentModel;
    using System.Diagnostics;
    using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
    using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
    using TorvaZa.ConnectedComponentsWorkbench.Utilities;
    using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;


    /// <summary>
    /// This is the class to represent the data to be saved and retrived from/to the controller.
    /// It contains all the public properties to represent the parameters of the identityobject.
    /// All those properties are the only parameters which can be viewed and changed by the user.
    /// This class is also responsible to convert the parameters into byte arrays when a Set Get Attribut command
    /// requests for it. Similarly it also converts a byte array response to the parameter values for
    /// a Get reponse sent by the controller.
    /// </summary>
    [Serializable]
    [TypeVersionAttribute("9.0")]
    public class IdentityObject : CIPObject
    {
        private static readonly ushort ConstGetAttributeAllDataLength = 15;   // default byte length for get attribute all single-sttribute sizes
        static readonly ushort LanguageDataLength = 3;
        static readonly ushort AssignNameUnicodeLength = 32;
        static readonly ushort AssignDescUnicodeLength = 60;
        static readonly ushort AssignLocaUnicodeLength = 32;

        static readonly ushort AssignedStringPacketDefaultLength = 9;
        static readonly ushort DefaultCharset = 4;
        static readonly byte STRING2TypeCode = 0xD5;

        /// <summary>
        /// Enum values representing Device Type for CIP DeviceType
        /// As per CIP spec Table 5-1.2
        /// </summary>
        public enum eDeviceType
        {
            Programmable_Logic_Controller = 0x0E,
            UNKNOWN = 0xff,
        }

        /// <summary>
        /// Enum values representing Identity Object State
        /// As per CIP spec Table 5-2.4
        /// </summary>
        public enum eState : byte
        {
            Nonexistent = 0,
            Device_Self_Testing = 1,
            Standby = 2,
            Operational = 3,
            Major_Recoverable_Fault = 4,
            Major_Unrecoverable_Fault = 5,
        }


        /// <summary>
        /// Enum values representing supported language for strings.
        /// Represent in ISO639-2B 3 chars
        /// </summary>
        public enum eLanguage
        {
            English = 1,
            German = 2,
            French = 3,
            Spanish = 4,
            Italian = 5,
            Portuguese = 6,
            Dutch = 7,
            Swedish = 8,
            Polish = 9,
            Turkish = 10,
            Czech = 11,
            Hungarian = 12,
            Chinese = 13,
            Japanese = 14,
            UNKOWN = 0xfe,
        }

        /// <summary>
        /// ASCII Encoder
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static ASCIIEncoding ASCIIEncoder
        {
            get
            {
                if (IdentityObject.asciiEncoder == null)
                {
                    IdentityObject.asciiEncoder = new ASCIIEncoding();
                }
                return IdentityObject.asciiEncoder;
            }
        }

        /// <summary>
        /// ASCII Encoder
        /// </summary>
        private static ASCIIEncoding asciiEncoder;

        [TypeConverterAttribute(typeof(HexTypeConverter))]
        private byte[] serialnumber_;
        private byte[] productname_;
        private StringBuilder activeLanguage_;
        private List<StringBuilder> supportedLanguagelist;
        private byte[] assignedname_;
        private byte[] assigneddescription_;
        private byte[] assignedgeographicsdescription_;


        /// <summary>
        /// Default Constructor
        /// </summary>
        public IdentityObject()
            : this(null, (IMicro800Data)null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IdentityObject"/> class.
        /// </summary>
        /// <param name="productID">productID value</param>
        public IdentityObject(CIPProductID productID)
            : this(productID, (IMicro800Data)null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IdentityObject"/> class.
        /// </summary>
        /// <param name="productID">CIPProductID value</param>
        /// <param name="controllerData">IMicro800Data</param>
        public IdentityObject(CIPProductID productID, IMicro800Data controllerData)
            : base(1, 1, controllerData)
        {
            // Four bytes are allocated up front so SerialNumber can be read before any reply has
            // filled them.
            this.serialnumber_ = new byte[4];

            if (productID != null)
            {
                // Vendor Property Set Information
                this.VendorID = productID.VendorID;
                this.DeviceType = (IdentityObject.eDeviceType)productID.DeviceType;
                this.ProductCode = productID.ProductCode;

                this.MajorRevision = (byte)productID.Revision.MajorRev;
                this.MinorRevision = (byte)productID.Revision.MinorRev;

                this.ProductName = productID.Name;
            }
            else
            {
                this.VendorID = 1;
                this.DeviceType = IdentityObject.eDeviceType.Programmable_Logic_Controller;
                this.ProductCode = 0;

                this.MajorRevision = 0;
                this.MinorRevision = 1;

                this.ProductName = string.Empty;

            }
            // Status and State are defaults until a GetAttributeAll reply overwrites them.
            this.Status = 4;
            this.State = IdentityObject.eState.Standby;

            // Active Language
            this.activeLanguage_ = new StringBuilder("eng");

            // Language List
            StringBuilder langDefault = new StringBuilder("eng");
            this.supportedLanguagelist = new List<StringBuilder>();
            this.supportedLanguagelist.Add(langDefault);

            return;
        }

        #region Public Properties

        #region DataBinded Properties

        /// <summary>
        /// Gets the Vendor ID Property
        /// </summary>
        [ReadOnly(true)]
        [Category("Identity Object Settings")]
        public ushort VendorID { get; set; }

        /// <summary>
        /// Gets the Device Type
        /// </summary>
        [ReadOnly(true)]
        [Category("Identity Object Settings")]
        public eDeviceType DeviceType { get; set; }

        /// <summary>
        /// Gets the Product Code
        /// </summary>
        [ReadOnly(true)]
        [Category("Identity Object Settings")]
        [TypeConverterAttribute(typeof(HexTypeConverter))]
        public ushort ProductCode { get; set; }

        /// <summary>
        /// Gets the Major Revision
        /// </summary>
        [ReadOnly(true)]
        [Category("Identity Object Settings")]
        public byte MajorRevision { get; set; }

        /// <summary>
        /// Gets the Minor Revision
        /// </summary>
        [ReadOnly(true)]
        [Category("Identity Object Settings")]
        public byte MinorRevision { get; set; }

        /// <summary>
        /// Gets the Status Property
        /// </summary>
        [ReadOnly(true)]
        [Category("Identity Object Settings")]
        [TypeConverterAttribute(typeof(HexTypeConverter))]
        public short Status { get; set; }

        /// <summary>
        /// Gets the Serial Number
        /// </summary>
        [ReadOnly(true)]
        [Category("Identity Object Settings")]
        [TypeConverterAttribute(typeof(HexTypeConverter))]
        public uint SerialNumber
        {
            get
            {
                // Reads the four serial number bytes as little-endian on a little-endian host; the
                // signed read is reinterpreted so high serials are not negative.
                return (UInt32)System.BitConverter.ToInt32(this.serialnumber_, 0);
            }
        }

        /// <summary>
        /// Gets the Product Name
        /// </summary>
        [ReadOnly(true)]
        [Category("Identity Object Settings")]
        public string ProductName
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // Trailing zero bytes are padding and are trimmed; a name made only of zero bytes
                // gives an empty string.
                if (this.productname_ != null && this.productname_.Length != 0)
                {
                    int length = this.productname_.Length;
                    while (length > 0 && this.productname_[length - 1] == 0)
                    {
                        length--;
                    }
                    sb.Append(IdentityObject.ASCIIEncoder.GetString(this.productname_, 0, length));
                }

                return sb.ToString();
            }
            set
            {
                if (value != null)
                {
                    this.productname_ = IdentityObject.ASCIIEncoder.GetBytes(value);
                }
            }
        }

        /// <summary>
        /// Gets the State Property
        /// </summary>
        [ReadOnly(true)]
        [Category("Identity Object Settings")]
        public eState State { get; set; }

        /// <summary>
        /// Gets the Active Language on the Device
        /// </summary>
        [Category("Identity Object Settings")]
        public eLanguage ActiveLanguage
        {
            get
            {
               return CovertLanguageStringtoEnum(this.activeLanguage_);                
            }
            set
            {
                // A language that is not in the supported list is ignored silently, keeping the
                // previous active language.
                if (SupportedLanguageList.Contains(value) == true)
                {
                    this.activeLanguage_ = CovertEnumToLanguageString(value);
                }
            }
        }

        /// <summary>
        /// Gets the supported language 
        /// </summary>
        [ReadOnly(true)]
        [Category("Identity Object Settings")]
        public List<eLanguage> SupportedLanguageList
        {
            get
            {
                List<eLanguage> templist = new List<eLanguage>();
                foreach (StringBuilder langstring in supportedLanguagelist)
                {
                    // Entries whose length is not 3 are skipped, so the list returned can be
                    // shorter than the stored list.
                    if (langstring.Length == IdentityObject.LanguageDataLength)
                    {
                        templist.Add(CovertLanguageStringtoEnum(langstring));
                    }
                }
                return templist;
            }

            set
            {
                // Languages are appended to those already stored, not replacing them, and UNKOWN
                // entries are dropped.
                foreach (eLanguage elang in value)
                {
                    if (elang != eLanguage.UNKOWN)
                    {
                        StringBuilder strlanguage = new StringBuilder((int)IdentityObject.LanguageDataLength);
                        strlanguage.Append(CovertEnumToLanguageString(elang));
                        supportedLanguagelist.Add(strlanguage);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the Assigened name
        /// </summary>
        [Category("Identity Object Settings")]
        public string Assigned_Name
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // Stored bytes are UTF-16 little-endian, two bytes per character; a buffer longer
                // than 64 bytes is shown as empty.
                if (this.assignedname_ != null && this.assignedname_.Length <= (IdentityObject.AssignNameUnicodeLength * 2))
                {
                    System.Text.UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
                    sb.Append(encoding.GetString(this.assignedname_));
                }

                return sb.ToString();
            }
            set
            {
                // Values longer than 32 characters, or null, are ignored and the previous name is
                // kept.
                if (value != null && value.Length <= IdentityObject.AssignNameUnicodeLength)
                {
                    System.Text.UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
                    this.assignedname_ = encoding.GetBytes(value);
                }
            }
        }

        /// <summary>
        /// Gets the Assigned Description
        /// </summary>
        [Category("Identity Object Settings")]
        public string Assigned_Description
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Capacity = (int)IdentityObject.AssignDescUnicodeLength;
                if (this.assigneddescription_ != null && this.assigneddescription_.Length <= (IdentityObject.AssignDescUnicodeLength * 2))
                {
                    System.Text.UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
                    sb.Append(encoding.GetString(this.assigneddescription_));
                }

                return sb.ToString();
            }
            set
            {
                // Values longer than 60 characters, or null, are ignored and the previous
                // description is kept.
                if (value != null && value.Length <= IdentityObject.AssignDescUnicodeLength)
                {
                    System.Text.UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
                    this.assigneddescription_ = encoding.GetBytes(value);
                }
            }
        }

        /// <summary>
        /// Gets the Assigned GeographicDescription
        /// </summary>
        [Category("Identity Object Settings")]
        public string Assigned_GeographicDescription
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Capacity = (int)IdentityObject.AssignLocaUnicodeLength;
                if (this.assignedgeographicsdescription_ != null && this.assignedgeographicsdescription_.Length <= (IdentityObject.AssignLocaUnicodeLength * 2))
                {
                    System.Text.UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
                    sb.Append(encoding.GetString(this.assignedgeographicsdescription_));
                }

                return sb.ToString();
            }
            set
            {
                // Values longer than 32 characters, or null, are ignored and the previous location
                // is kept.
                if (value != null && value.Length <= IdentityObject.AssignLocaUnicodeLength)
                {
                    System.Text.UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
                    this.assignedgeographicsdescription_ = encoding.GetBytes(value);
                }
            }
        }
        #endregion

        /// <summary>
        /// Gets the Revision
        /// </summary>
        public MajorMinorRevision Revision
        {
            get
            {
                return new MajorMinorRevision(this.MajorRevision, this.MinorRevision);
            }
        }

        /// <summary>
        /// Gets the product id.
        /// </summary>
        /// <value>The product ID.</value>
        public CIPProductID ProductID
        {
            get
            {
                return new CIPProductID(
                    this.VendorID,
                    (ushort)this.DeviceType,
                    this.ProductCode,
                    this.Revision,
                    this.ProductName);
            }
        }

        public bool ShouldNotBeExportedProperty { get; set; }

        /// <summary>
        /// Determines whether ShouldNotBeExportedProperty is serialized.
        /// </summary>
        /// <returns>true when the major revision is 255 or higher</returns>
        public bool ShouldSerializeShouldNotBeExportedProperty()
        {
            // Serialization hook by naming convention: the property is written only when
            // MajorRevision is 255.
            return this.MajorRevision >= 255;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Implements the GetGuid method defined in CCW Device Details interface.
        /// </summary>
        /// <returns>GUID object</returns>
        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_Identify;
        }

        /// <summary>
        /// Gets the upload download info. This method returns the instance of
        /// IUploadDownloadInfo object which determines whether or not the
        /// corresponding object should be uploaded or downloaded from the device.
        /// </summary>
        /// <returns>value</returns>
        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            if (uploadDownloadType == eUploadDownload.Download)
            {
                return new UploadDownloadInfo(eUploadDownload.Download, new List<Guid> { SuperTDBConstants.GUID_Set }, 0);
            }

            return new UploadDownloadInfo(eUploadDownload.Upload, new List<Guid> { SuperTDBConstants.GUID_Get }, 0);
        }

        /// <summary>
        /// Gets a list copy census commands corresponding to the specified action.
        /// </summary>
        /// <param name="action">Supplied identifier of an action.</param>
        /// <returns>Returns a copy of the list of census commands.</returns>
        public override List<ICIPServiceCommand> ActionToServiceConversion(Guid action)
        {
            if (action == SuperTDBConstants.GUID_Set)
            {
                return SetToServiceConversion();
            }

            if (action == SuperTDBConstants.GUID_Get)
            {
                return GetToServiceConversion();
            }

            // Any action other than Set or Get yields null, not an empty list.
            return null;
        }

        /// <summary>
        /// This method converts a array of byte recieved as Get/Set response from the controller and updates the properties
        /// of the current object. For Get services , it checks the service code of the request
        /// to determine if a GetAttributeAll or Get a single Attribute response is received from the controller.
        /// For Set services, GetUploadInfo() determine what has been sent to the controller as SetResponse
        /// </summary>
        /// <param name="cmd">object</param>
        /// <param name="data">object</param>
        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            if (cmd == null)
            {
                throw new ArgumentNullException("cmd");
            }
            if (data == null || data.Length == 0)
            {
                throw new ArgumentNullException("data");
            }


            switch (cmd.ServiceCode())
            {
                case (Byte)eCIPService.GetAttributesAll:
                    int dataLength = data.Length;
                    int lengthFullAttributedata = IdentityObject.ConstGetAttributeAllDataLength;
                    // A reply of 15 bytes or fewer cannot even hold the name length byte plus one
                    // name byte, so it is rejected before data[14] is read.
                    if (dataLength <= IdentityObject.ConstGetAttributeAllDataLength)
                        throw new IndexOutOfRangeException();
                    // The product name length is a single byte at offset 14, so names longer than
                    // 255 bytes cannot be described; the name bytes start at offset 15.
                    ushort prodnamesize = (ushort)data[14];

                    lengthFullAttributedata += prodnamesize;
                    // Fixed part (15 bytes) plus the name length must fit, e.g. a 10-byte name
                    // needs at least 25 bytes; otherwise the reply is rejected without changing
                    // any property.
                    if (dataLength >= lengthFullAttributedata)
                    {
                        // All multi-byte fields are read with BitConverter, which uses the machine
                        // byte order; the reply is little-endian, so this relies on running on a
                        // little-endian host.
                        this.VendorID = BitConverter.ToUInt16(data, 0);
                        this.DeviceType = (eDeviceType)BitConverter.ToUInt16(data, 2);
                        this.ProductCode = BitConverter.ToUInt16(data, 4);
                        this.MajorRevision = data[6];
                        this.MinorRevision = data[7];
                        this.Status = BitConverter.ToInt16(data, 8);
                        // The four serial number bytes are copied in reply order, so SerialNumber
                        // reinterprets them with the same little-endian BitConverter read.
                        this.serialnumber_[0] = data[10];
                        this.serialnumber_[1] = data[11];
                        this.serialnumber_[2] = data[12];
                        this.serialnumber_[3] = data[13];

                        // A fresh array replaces the old name, so a zero length leaves ProductName
                        // empty rather than keeping the previous value.
                        this.productname_ = new byte[prodnamesize];
                        int iloop;
                        for (iloop = 0; iloop < prodnamesize; iloop++)
                        {
                            this.productname_[iloop] = data[15 + iloop];
                        }

                        // After the loop iloop equals the name length, so adding 15 makes it the
                        // absolute offset of the first byte after the name.
                        iloop += 15;
                        // Trailing sections are optional: a reply that ends after the name keeps
                        // the previous State and languages, and one ending after the state block
                        // keeps the previous languages.
                        if (dataLength <= iloop)
                        {
                            return;
                        }

                        // The state byte is cast without range checking, so values outside eState
                        // are stored as undefined enum values.
                        this.State = (eState)data[iloop];
                        iloop += 4; //state 0x01 + Config Consistency Value (0x2862) + Heartbeat Interval (0x00), Total 4 bytes

                        if (dataLength <= iloop)
                        {
                            return;
                        }

                        // Reads exactly three ASCII bytes; when fewer than three bytes remain
                        // after iloop, GetString throws rather than returning a short string.
                        this.activeLanguage_ = new StringBuilder(IdentityObject.ASCIIEncoder.GetString(data, iloop, (int)IdentityObject.LanguageDataLength));
                        iloop += (int)IdentityObject.LanguageDataLength;
                        bool ifloop = false;
                        // The supported list is replaced, not appended to, so a reply with no
                        // language triples after the active one leaves it empty.
                        this.supportedLanguagelist = new List<StringBuilder>();
                        do
                        {
                            int lenth = dataLength - iloop;
                            // Triples are taken only while the remaining byte count is an exact
                            // multiple of 3; e.g. 7 remaining bytes stop the loop at once and no
                            // supported language is read.
                            if (lenth >= (int)IdentityObject.LanguageDataLength && (lenth % (int)IdentityObject.LanguageDataLength) == 0)
                            {
                                StringBuilder slsupport = new StringBuilder();
                                slsupport.Append(IdentityObject.ASCIIEncoder.GetString(data, iloop, (int)IdentityObject.LanguageDataLength));
                                this.supportedLanguagelist.Add(slsupport);
                                ifloop = true;
                                iloop += (int)IdentityObject.LanguageDataLength;
                            }
                            else
                            {
                                ifloop = false;
                            }
                        } while (ifloop == true);

                        return;
                    }
                    else
                    {
                        throw new IndexOutOfRangeException();
                    }

                case (byte)eCIPService.GetAttributeSingle:
                    // The attribute number chooses the longest string in characters that is
                    // accepted: 32 for name and location, 60 for description, 32 for any other
                    // attribute.
                    ushort MaxUnicodeLength = 32;
                    switch (cmd.Attribute())
                    {
                        case 15:
                            MaxUnicodeLength = IdentityObject.AssignNameUnicodeLength;
                            break;
                        case 16:
                            MaxUnicodeLength = IdentityObject.AssignDescUnicodeLength;
                            break;
                        case 17:
                            MaxUnicodeLength = IdentityObject.AssignLocaUnicodeLength;
                            break;
                        default:
                            MaxUnicodeLength = IdentityObject.AssignNameUnicodeLength;
                            break;
                    }

                    byte[] databytesarray = DecodeAssignedStringToBytes(data, MaxUnicodeLength);
                    // A null result, meaning no entry in the active language, leaves the stored
                    // string unchanged instead of clearing it.
                    if (databytesarray != null && databytesarray.Length > 0)
                    {
                        switch (cmd.Attribute())
                        {
                            case 15:
                                this.assignedname_ = databytesarray;
                                break;
                            case 16:
                                this.assigneddescription_ = databytesarray;
                                break;
                            case 17:
                                this.assignedgeographicsdescription_ = databytesarray;
                                break;
                            default:
                                break;
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// This method converts the current attributes of the class into a byte array. It checks the ServiceCode
        /// of the CIPServiceCommand to create the appropriate socket. This is the actual data that a
        /// device product will have to send to the device.
        /// </summary>
        /// <param name="cmd">Supplied CIPCommand whose service code will be used to determine the type of
        /// command and number of attributes required in the packet.</param>
        /// <returns>Service code family which determines the actual type of packer created.</returns>
        /// <exception cref="System.NotSupportedException">Packet creation is not supported for this object.</exception>
        public override byte[] ToPacket(ICIPServiceCommand cmd)
        {
            // Packets are built through SetToServiceConversion and EncodeAssignedStringToBytes, so
            // every call here throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Only exact three-letter lower-case codes map to a language; anything else, null or a
        /// wrong length gives UNKOWN.
        /// </summary>
        private eLanguage CovertLanguageStringtoEnum(StringBuilder languagechars)
        {
            eLanguage enumlang = eLanguage.UNKOWN;
            if (languagechars != null && languagechars.Length == IdentityObject.LanguageDataLength)
            {
                switch (languagechars.ToString())
                {
                    case "eng":
                        enumlang = eLanguage.English;
                        break;
                    case "deu":
                        enumlang = eLanguage.German;
                        break;
                    case "fra":
                        enumlang = eLanguage.French;
                        break;
                    case "spa":
                        enumlang = eLanguage.Spanish;
                        break;
                    case "ita":
                        enumlang = eLanguage.Italian;
                        break;
                    case "por":
                        enumlang = eLanguage.Portuguese;
                        break;
                    case "dut":
                        enumlang = eLanguage.Dutch;
                        break;
                    case "swe":
                        enumlang = eLanguage.Swedish;
                        break;
                    case "pol":
                        enumlang = eLanguage.Polish;
                        break;
                    case "tur":
                        enumlang = eLanguage.Turkish;
                        break;
                    case "cze":
                        enumlang = eLanguage.Czech;
                        break;
                    case "hun":
                        enumlang = eLanguage.Hungarian;
                        break;
                    case "chi":
                        enumlang = eLanguage.Chinese;
                        break;
                    case "jpn":
                        enumlang = eLanguage.Japanese;
                        break;
                    default:
                        enumlang = eLanguage.UNKOWN;
                        break;
                }
            }

            return enumlang;

        }

        /// <summary>
        /// Returns null for UNKOWN and an empty builder for a value not named in the switch, so
        /// callers get a non-three-character result in both cases.
        /// </summary>
        private StringBuilder CovertEnumToLanguageString(eLanguage enumlang)
        {
            StringBuilder langchars = null;
            if (enumlang != eLanguage.UNKOWN)
            {
                langchars = new StringBuilder();
                switch (enumlang)
                {
                    case eLanguage.English:
                        langchars.Append("eng");
                        break;
                    case eLanguage.German:
                        langchars.Append("deu");
                        break;
                    case eLanguage.French:
                        langchars.Append("fra");
                        break;
                    case eLanguage.Spanish:
                        langchars.Append("spa");
                        break;
                    case eLanguage.Italian:
                        langchars.Append("ita");
                        break;
                    case eLanguage.Portuguese:
                        langchars.Append("por");
                        break;
                    case eLanguage.Dutch:
                        langchars.Append("dut");
                        break;
                    case eLanguage.Swedish:
                        langchars.Append("swe");
                        break;
                    case eLanguage.Polish:
                        langchars.Append("pol");
                        break;
                    case eLanguage.Turkish:
                        langchars.Append("tur");
                        break;
                    case eLanguage.Czech:
                        langchars.Append("cze");
                        break;
                    case eLanguage.Hungarian:
                        langchars.Append("hun");
                        break;
                    case eLanguage.Chinese:
                        langchars.Append("chi");
                        break;
                    case eLanguage.Japanese:
                        langchars.Append("jpn");
                        break;
                    default:
                        break;
                }
            }

            return langchars;
        }
        #endregion

        #region Private Helper Methods

        /// <summary>
        /// Converts GetResponse Byte Stream to IDO Parameters.
        /// </summary>
        /// <returns>List copy of CIPServiceCommands</returns>
        private List<ICIPServiceCommand> GetToServiceConversion()
        {
            // Attribute-all comes first so its reply sets the product data before the single
            // string attributes 15, 16 and 17 are read; each reply comes back through FromPacket.
            List<ICIPServiceCommand> cmdList = new List<ICIPServiceCommand>
                {
                   this.GetAttributesAll( this.Instance, this.FromPacket ) ,
                   this.GetAttributeSingle(this.Instance, 15, this.FromPacket),    //AssignPlantDataName
                   this.GetAttributeSingle(this.Instance, 16, this.FromPacket),    //AssignPlantDataDesc
                  this.GetAttributeSingle(this.Instance, 17, this.FromPacket)     //AssignPlantDataLocalDesc
                };
            return cmdList;
        }

        /// <summary>
        /// Converts IDO Parameters into Set Command.
        /// </summary>
        /// <returns>List copy of CIPServiceCommands</returns>
        private List<ICIPServiceCommand> SetToServiceConversion()
        {
            List<ICIPServiceCommand> setCmdList = new List<ICIPServiceCommand>();
            byte[] encodeString = EncodeAssignedStringToBytes(this.assignedname_);
            // A packet shorter than the 9-byte header is never produced here, so every string is
            // sent, including an empty one when nothing was assigned.
            if (encodeString != null && encodeString.Length >= IdentityObject.AssignedStringPacketDefaultLength)
            {
                setCmdList.Add(this.SetAttributeSingle(this.Instance, 15, encodeString));
            }

            encodeString = EncodeAssignedStringToBytes(this.assigneddescription_);
            if (encodeString != null && encodeString.Length >= IdentityObject.AssignedStringPacketDefaultLength)
            {
                setCmdList.Add(this.SetAttributeSingle(this.Instance, 16, encodeString));
            }

            encodeString = EncodeAssignedStringToBytes(this.assignedgeographicsdescription_);
            if (encodeString != null && encodeString.Length >= IdentityObject.AssignedStringPacketDefaultLength)
            {
                setCmdList.Add(this.SetAttributeSingle(this.Instance, 17, encodeString));
            }
            return setCmdList;
        }

        /// <summary>
        /// Layout: one count byte, then for each entry 3 language bytes, a type byte, a 2-byte
        /// charset, a 2-byte character count and count*2 UTF-16 bytes.
        /// </summary>
        private byte[] DecodeAssignedStringToBytes(byte[] data, ushort MaxUnicodeLength)
        {
            // At least the count byte plus one 8-byte entry header is needed, i.e. 9 bytes.
            if (data.Length < AssignedStringPacketDefaultLength)
            {
                throw new IndexOutOfRangeException();
            }

            ushort offset = 0;
            ushort stringlength = 0;
            
            //number of language
            ushort NumOfLanguage = data[offset];
            offset++;
            StringBuilder currentUnicodeString = new StringBuilder();          
            StringBuilder langString = new StringBuilder();
            langString.Capacity = (int)IdentityObject.LanguageDataLength;
            bool languageFound = false;
            UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
            while (NumOfLanguage > 0)
            {
                //Get language, if match, find string, if no match, skip this string and found
                if (langString.Length > 0)
                {
                    langString.Remove(0, langString.Length);
                }
                langString.Append(IdentityObject.ASCIIEncoder.GetString(data, offset, (int)IdentityObject.LanguageDataLength));
                
                offset += IdentityObject.LanguageDataLength;
                //skip char type
                offset++;
                //skip word8 or word16
                offset += 2;
                //Get string length 
                stringlength = (ushort)System.BitConverter.ToInt16(data, offset);
                offset += 2;

                if (currentUnicodeString.Length > 0)
                {
                    currentUnicodeString.Remove(0, currentUnicodeString.Length);
                }

                // Strings longer than the limit are not decoded but their bytes are still skipped,
                // so parsing of later entries stays aligned.
                if (stringlength > 0 && (stringlength <= MaxUnicodeLength))
                {
                    //not enum or error, proceed to get string
                   
                    currentUnicodeString.Append(encoding.GetString(data, offset, (int)stringlength * 2));
                }

                //advance offset 
                offset += (ushort)(stringlength * 2);
                // Stops at the first entry whose language equals the active language and whose
                // text is not empty; other languages are skipped.
                if (langString.ToString() == activeLanguage_.ToString() && currentUnicodeString.Length > 0)
                {
                    languageFound = true;
                    break;
                }

                NumOfLanguage--;
            }
            //else return null
            if (languageFound)
            {
                // Re-encodes as UTF-16, so the stored bytes match what the Assigned_ properties
                // read.
                return encoding.GetBytes(currentUnicodeString.ToString());
            }
            else
            {
                return null;
            }
        }

        private byte[] EncodeAssignedStringToBytes(byte[] assignedString_)
        {
            byte[] assignHeader = null;
            byte[] assignedStringPacke = null;

            if ((assignedString_ == null))
            {
                // With no assigned string only the 9-byte header with a count of zero is sent.
                assignedStringPacke = FormatAssigneStringPackectHeader(0, DefaultCharset);
            }
            else
            {
                // The byte array holds UTF-16, so the character count is half its length, e.g. 10
                // bytes give a count of 5.
                ushort StringLength = (ushort)(assignedString_.Length / 2);// divide byte length by 2 for charactercount/StringLength
                assignHeader = FormatAssigneStringPackectHeader(StringLength, DefaultCharset);
                assignedStringPacke = new byte[IdentityObject.AssignedStringPacketDefaultLength + assignedString_.Length];
                if (assignHeader != null && assignedStringPacke != null)
                {
                    assignHeader.CopyTo(assignedStringPacke, 0);
                    assignedString_.CopyTo(assignedStringPacke, IdentityObject.AssignedStringPacketDefaultLength);
                }
                
            }

            return assignedStringPacke;

        }

        private byte[] FormatAssigneStringPackectHeader(ushort _stringLength, ushort _charsetType)
        {
            // Header layout: offset 0 entry count, 1-3 language, 4 type code, 5-6 charset, 7-8
            // character count, little-endian.
            byte[] headerBytes = new byte[(int)(AssignedStringPacketDefaultLength) ];
            headerBytes[0] = 0x01; //set Number of language value
            // For an unrecognised active language the language bytes stay zero.
            if (CovertLanguageStringtoEnum(activeLanguage_) != eLanguage.UNKOWN)
            {
                ASCIIEncoder.GetBytes(activeLanguage_.ToString()).CopyTo(headerBytes, 1);   //skip number of language byte and upto to 3 byte of language
            }

            headerBytes[4] = STRING2TypeCode; //set char string type to string 2 (0xD5) in CipServiceCommandDataType from SuperTDB
            BitConverter.GetBytes(_charsetType).CopyTo(headerBytes, 5);     //skip number of language byte and upto to 3 byte of language and one byte of 0xD5, 2 bytes of 0x0004
            BitConverter.GetBytes(_stringLength).CopyTo(headerBytes, 7);    //skip number of language byte and upto to 3 byte of language and one byte of 0xD5, 2 bytes of 0x0004 and 2 bytes charactercount

            return headerBytes;
        }

        #endregion

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>hash code</returns>
        public override int GetHashCode()
        {
            // Equals compares identity fields but the hash comes only from the base, so equal
            // objects must also be equal to the base for hash-based collections.
            return base.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            bool returnValue = false;
            // Equality also needs base.Equals, so objects with equal identity fields can still
            // differ.
            if (this == obj)
            {
                returnValue = true;
            }
            else
            {
                if (base.Equals(obj))
                {
                    IdentityObject ipa = obj as IdentityObject;
                    if (ipa != null)
                    {
                        returnValue =
                             ipa.VendorID == this.VendorID &&
                             ipa.DeviceType == this.DeviceType &&
                             ipa.ProductCode == this.ProductCode &&
                             ipa.MajorRevision == this.MajorRevision &&
                             ipa.MinorRevision == this.MinorRevision &&
                             ipa.SerialNumber == this.SerialNumber &&
                             ipa.ProductName == this.ProductName &&
                             ipa.State == this.State &&
                             ipa.Status == this.Status &&
                             ipa.ActiveLanguage == this.ActiveLanguage &&
                             ipa.Assigned_Name == this.Assigned_Name &&
                             ipa.Assigned_Description == this.Assigned_Description &&
                             ipa.Assigned_GeographicDescription == this.Assigned_GeographicDescription;
                    }
                }
            }
            return returnValue;
        }
    }
}
