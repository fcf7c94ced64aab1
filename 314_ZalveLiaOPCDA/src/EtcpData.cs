/*
 * Defines one request/response class for each ETCP command in this group: resource capability,
 * info, POU info, RDCC and state queries; resource start, stop, restore, save and terminate;
 * storage cleanup; and a restricted access request. A standalone start-dialog body serializer sits
 * alongside them. Each EtcpMessageProc subclass sets requestCode and requestSize in its
 * constructor. Its Send or Execute method clears any result fields, stores its arguments, and
 * hands the stream, reader and notification ID to the inherited Execute. The BuildBodyForNet
 * override writes the request body and the ReadBodyFromNet override parses the reply into fields
 * exposed by read-only properties. Every such method records a status, logs and rethrows on
 * failure, and calls Dispose in finally.
 */
using System;
using System.Threading;
using System.IO;       // to use binary readers and writers (BinaryReader/BinaryWriter classes)
using System.Net.Sockets;
using SELDALOR.PipeClient;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Asks the target for its resource version and capability bit mask. The request body is one
    /// reserved byte, and the reply fills the three read-only properties below.
    /// </summary>
    class EtcpResourceGetCapabilities : EtcpMessageProc
    {
        private byte reservedByte;
        private byte resourceVersionMajor;
        private byte resourceVersionMinor;
        /// <summary>
        /// Bit mask filled from the reply. Test one feature with (ResourceCapabilities &amp; flag)
        /// != 0, using the ISA_RES_CAPS_ constants.
        /// </summary>
        private UInt32 resourceCapabilities;
        private UInt32 reservedDword;

        private const Byte ISA_RQ_RES_CAP_GET = 0x78;
        /// <summary>
        /// Each ISA_RES_CAPS_ constant is a distinct single bit, from 0x1 up to 0x8000000, so
        /// several can be combined or tested together. For example, a mask of 0x00030 has
        /// ISA_RES_CAPS_LINT (0x10) and ISA_RES_CAPS_LREAL (0x20) set and ISA_RES_CAPS_STEP_DEBUG
        /// (0x1) clear.
        /// </summary>
        public const UInt32 ISA_RES_CAPS_STEP_DEBUG = 0x00001;
        public const UInt32 ISA_RES_CAPS_LONG_JUMPS = 0x00002;
        public const UInt32 ISA_RES_CAPS_ADDR_VARREFRESH = 0x00004;
        public const UInt32 ISA_RES_CAPS_NEW_BINDINGS = 0x00008;
        public const UInt32 ISA_RES_CAPS_LINT = 0x00010;
        public const UInt32 ISA_RES_CAPS_LREAL = 0x00020;
        public const UInt32 ISA_RES_CAPS_INFOGET_EXT = 0x00040;
        public const UInt32 ISA_RES_CAPS_SOE = 0x00080;
        public const UInt32 ISA_RES_CAPS_MODBUS = 0x00100;
        public const UInt32 ISA_RES_CAPS_NEW_BIND_CONS_UPD = 0x00200;
        public const UInt32 ISA_RES_CAPS_LOCK_COMPLEX = 0x00400;
        public const UInt32 ISA_RES_CAPS_OPT_TIC = 0x00800;
        public const UInt32 ISA_RES_CAPS_MICRO_CYC_TIME = 0x01000;
        public const UInt32 ISA_RES_CAPS_ENH_ONLINE_CHANGE = 0x02000;
        public const UInt32 ISA_RES_CAPS_NEW_ARRAY_AND_FB = 0x04000;
        public const UInt32 ISA_RES_CAPS_INTERRUPT = 0x08000;
        public const UInt32 ISA_RES_CAPS_ETHERCAT = 0x10000;
        public const UInt32 ISA_RES_CAPS_SFC_TRANS_PRIO = 0x20000;
        public const UInt32 ISA_RES_CAPS_SRV61850 = 0x40000;
        public const UInt32 ISA_RES_CAPS_BIGPOUS = 0x80000;
        public const UInt32 ISA_RES_CAPS_WIRING_MEM_CPX = 0x100000;
        public const UInt32 ISA_RES_CAPS_NET_INSTANCES = 0x200000;
        public const UInt32 ISA_RES_CAPS_FAILOVER = 0x400000;
        public const UInt32 ISA_RES_CAPS_IOCHANOEM = 0x800000;
        public const UInt32 ISA_RES_CAPS_BIT_ACCESS_OFFSET = 0x1000000;
        public const UInt32 ISA_RES_CAPS_OLC_CFB_INIT_EXIT = 0x2000000;
        public const UInt32 ISA_RES_CAPS_POU_NUM_PERSIST = 0x4000000;
        public const UInt32 ISA_RES_CAPS_IND_BIT_ADDRESSING = 0x8000000;

        public byte ResourceVersionMajor
        {
            get { return resourceVersionMajor; }
        }

        public byte ResourceVersionMinor
        {
            get { return resourceVersionMinor; }
        }

        public UInt32 ResourceCapabilities
        {
            get { return resourceCapabilities; }
        }

        /// <summary>
        /// Starts with version and capabilities at zero, so the properties read 0 until a reply has
        /// been parsed.
        /// </summary>
        public EtcpResourceGetCapabilities()
            : base()
        {
            requestCode = ISA_RQ_RES_CAP_GET;
            // Commands in this file with an empty body use 10; the one reserved byte written by
            // BuildBodyForNet makes 11.
            requestSize = 11;
            reservedByte = 0;
            resourceVersionMinor = 0;
            resourceVersionMajor = 0;
            resourceCapabilities = 0;
        }

        // Send Resource Get Capabilities command over ETCP
        public bool SendResourceGetCapabilities(NetworkStream theNetStream, BinaryReader br, UInt16 notificationID)
        {
            try
            {
                bool returnStatus = true;

                // Results are cleared before the exchange, so a reply that is never parsed leaves
                // zeros rather than values from an earlier call on this object.
                resourceVersionMajor = 0;
                resourceVersionMinor = 0;
                resourceCapabilities = 0;

                // Hands the stream, reader and notificationID to the inherited Execute and returns
                // its boolean result unchanged; a false result is not turned into an exception.
                returnStatus = Execute(theNetStream, br, notificationID);

                return returnStatus;
            }
            catch (IOException ioe)
            {
                // Stream I/O failures are recorded as Etcp_Err_TimeOut in the inherited etcpStatus
                // before the rethrow, so the status is already set when the caller sees the
                // exception.
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendResourceGetCapabilities : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                // Any other exception is recorded as Etcp_Err_SystemException. This handler comes
                // after the IOException one, so IOExceptions never reach it.
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendResourceGetCapabilities : Exception ", e);
                throw;
            }
            finally
            {
                // Dispose runs on every exit: after a normal return and after either rethrow.
                Dispose();              // see http://msdn.microsoft.com/en-us/library/system.idisposable.aspx 
            }
        }

        // Build Request body
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write(reservedByte);           // Reserved field for future use      
        }

        // Read Response body
        public override void ReadBodyFromNet(BinaryReader br)
        {
            // Reply layout is major byte, minor byte, the 4-byte capability mask, then three
            // 4-byte reserved words: 1 + 1 + 4 + 12 = 18 bytes. The trailing words are read so the
            // reader moves past the whole body.
            resourceVersionMajor = br.ReadByte();
            resourceVersionMinor = br.ReadByte();
            // Host byte order chooses between the BinaryStreamExtension helper and the reader's
            // own method. The same two-way pattern encodes and decodes every multi-byte field in
            // this file.
            if (BitConverter.IsLittleEndian)
                resourceCapabilities = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            else
                resourceCapabilities = br.ReadUInt32();
            if (BitConverter.IsLittleEndian)
                reservedDword = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            else
                reservedDword = br.ReadUInt32();
            if (BitConverter.IsLittleEndian)
                reservedDword = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            else
                reservedDword = br.ReadUInt32();
            if (BitConverter.IsLittleEndian)
                reservedDword = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            else
                reservedDword = br.ReadUInt32();
        }
    }

    /// <summary>
    /// Queries one numbered resource for its checksums, sizes, compile data, modified flag, code
    /// type, mode and name. When the reply carries it, an extended-flag word and an optional target
    /// start time are also read.
    /// </summary>
    class EtcpResourceGetInfo : EtcpMessageProc
    {
        private byte reservedByte;
        private UInt16 resourceNumber;
        private byte resNameLength;
        private UInt32 resourceRdcc;
        private UInt32 resourceCrc;
        private UInt32 moduleCrc;
        private UInt32 moduleSize;
        private UInt32 compileDate;
        private UInt32 compileVersion;
        private UInt32 userVersion;
        private Boolean isModified;
        private Byte codeType;
        private IsaResourceMode resourceMode;
        private String resourceName;
        /// <summary>
        /// Read only when at least four bytes remain after the resource name. Its
        /// TARGET_START_TIME_AVAILABLE bit decides whether targetStartTime follows.
        /// </summary>
        private UInt32 extendedFlags;
        private UInt64 targetStartTime;

        private const Byte ISA_RQ_RES_INFOGET = 0x70;
        public const Byte ISA_RESCODETYPE_TIC = 0x01;
        public const Byte ISA_RESCODETYPE_SCC = 0x02;
        /// <summary>
        /// Only bit 0 of extendedFlags is interpreted by this class.
        /// </summary>
        public const UInt32 TARGET_START_TIME_AVAILABLE = 0x00000001;

        public UInt16 ResourceNumber
        {
            get { return resourceNumber; }
        }

        public UInt32 ResourceRdcc
        {
            get { return resourceRdcc; }
        }

        public UInt32 ResourceCrc
        {
            get { return resourceCrc; }
        }

        public UInt32 ModuleCrc
        {
            get { return moduleCrc; }
        }

        public UInt32 ModuleSize
        {
            get { return moduleSize; }
        }

        public UInt32 CompileDate
        {
            get { return compileDate; }
        }

        public UInt32 CompileVersion
        {
            get { return compileVersion; }
        }

        public UInt32 UserVersion
        {
            get { return userVersion; }
        }

        public Boolean IsModified
        {
            get { return isModified; }
        }

        public Byte CodeType
        {
            get { return codeType; }
        }

        public IsaResourceMode ResourceMode
        {
            get { return resourceMode; }
        }

        public String ResourceName
        {
            get { return resourceName; }
        }

        public UInt32 ExtendedFlags 
        {
            get { return extendedFlags; }
        }

        public UInt64 TargetStartTime 
        {
            get { return targetStartTime; }
        }

        public EtcpResourceGetInfo()
            : base()
        {
            requestCode = ISA_RQ_RES_INFOGET;
            // Body is one retCheck byte, the 2-byte resource number and four reserved bytes: 10 +
            // 1 + 2 + 4 = 17.
            requestSize = 17;
            reservedByte = 0;
            resourceNumber = 0;
            resourceRdcc = 0;
            resourceCrc = 0;
            moduleCrc = 0;
            moduleSize = 0;
            compileDate = 0;
            compileVersion = 0;
            userVersion = 0;
            isModified = false;
            // Defaults are code type TIC and mode IsaResModeNoResource, the same values
            // SendResourceGetInfo restores before each request.
            codeType = ISA_RESCODETYPE_TIC;
            resourceMode = IsaResourceMode.IsaResModeNoResource;
            resourceName = "";
        }

        // Send Resource Get Info command over ETCP
        public bool SendResourceGetInfo(NetworkStream theNetStream, BinaryReader br, UInt16 resNumber, UInt16 notificationID)
        {
            try
            {
                bool returnStatus = true;

                // The fields listed here are reset to their constructor defaults before the
                // request, so values from a previously queried resource do not show through if the
                // reply is not parsed.
                resourceRdcc = 0;
                resourceCrc = 0;
                moduleCrc = 0;
                moduleSize = 0;
                compileDate = 0;
                compileVersion = 0;
                userVersion = 0;
                isModified = false;
                codeType = ISA_RESCODETYPE_TIC;
                resourceMode = IsaResourceMode.IsaResModeNoResource;
                resourceName = "";

                // The only input sent. BuildBodyForNet writes it, and ReadBodyFromNet then
                // replaces it with the number read from the reply.
                resourceNumber = resNumber;

                returnStatus = Execute(theNetStream, br, notificationID);

                return returnStatus;
            }
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendResourceGetInfo : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendResourceGetInfo : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();              // see http://msdn.microsoft.com/en-us/library/system.idisposable.aspx 
            }
        }

        // Build Request body
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // First body byte comes from the inherited retCheck, narrowed to a byte.
            bw.Write((byte)retCheck);
            if (BitConverter.IsLittleEndian)
                BinaryStreamExtension.WriteLittleEndianUInt16(bw, resourceNumber);
            else
                bw.Write(resourceNumber);
            // Four copies of reservedByte, which the constructor sets to 0, follow the 2-byte
            // resource number and complete the 7-byte body.
            bw.Write(reservedByte);           // Resource Number MSB  
            bw.Write(reservedByte);           // Reserved field for future use
            bw.Write(reservedByte);           // Reserved field for future use
            bw.Write(reservedByte);           // Reserved field for future use
        }

        // Read Response body
        public override void ReadBodyFromNet(BinaryReader br)
        {
            // Reply layout is: 2-byte resource number; 4 skipped bytes; seven 4-byte words (RDCC,
            // resource CRC, module CRC, module size, compile date, compile version, user version);
            // modified flag; code type; mode; name length; the name; one terminator byte; and an
            // optional extension. The fixed part before the name is 2 + 4 + 28 + 4 = 38 bytes.
            if (BitConverter.IsLittleEndian)
                resourceNumber = BinaryStreamExtension.ReadLittleEndianUInt16(br);  // 2 bytes
            else
                resourceNumber = br.ReadUInt16();
            // These four bytes go into reservedByte only to advance the reader; their values are
            // not exposed through any property.
            reservedByte = br.ReadByte();         // Resource Number MSB
            reservedByte = br.ReadByte();         // Reserved field for future use
            reservedByte = br.ReadByte();         // Reserved field for future use
            reservedByte = br.ReadByte();         // Reserved field for future use
            if (BitConverter.IsLittleEndian)
                resourceRdcc = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            else
                resourceRdcc = br.ReadUInt32();
            if (BitConverter.IsLittleEndian)
                resourceCrc = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            else
                resourceCrc = br.ReadUInt32();
            if (BitConverter.IsLittleEndian)
                moduleCrc = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            else
                moduleCrc = br.ReadUInt32();
            if (BitConverter.IsLittleEndian)
                moduleSize = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            else
                moduleSize = br.ReadUInt32();
            if (BitConverter.IsLittleEndian)
                compileDate = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            else
                compileDate = br.ReadUInt32();
            if (BitConverter.IsLittleEndian)
                compileVersion = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            else
                compileVersion = br.ReadUInt32();
            if (BitConverter.IsLittleEndian)
                userVersion = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            else
                userVersion = br.ReadUInt32();
            isModified = br.ReadBoolean();        // 1-TRUE, 0-FALSE
            codeType = br.ReadByte();             // Code Type: 1-TIC, 2-SCC
            // Read as a signed byte, so wire values 0x80 to 0xFF become negative before the cast
            // to IsaResourceMode.
            resourceMode = (IsaResourceMode)br.ReadSByte();   // Resource Mode
            // The length is a single byte, so a name holds 0 to 255 characters. With 0, ReadChars
            // returns an empty array and the name becomes an empty string. The array allocated
            // next only supplies the count, because ReadChars returns a new array.
            resNameLength = br.ReadByte();        // Resource Name Length
            Char[] resourceNameByCharArray = new Char[resNameLength];
            resourceNameByCharArray = br.ReadChars(resourceNameByCharArray.Length);
            // The terminator byte after the name is consumed and discarded. Without this read the
            // optional extension would be parsed one byte early.
            br.ReadByte();                        // EOS
            String resourceNameByString = new String(resourceNameByCharArray);
            resourceName = resourceNameByString;
            // The extension is parsed only when at least four bytes remain, which needs a
            // BaseStream that reports Length and Position. Shorter replies leave extendedFlags and
            // targetStartTime untouched.
            if (br.BaseStream.Length-br.BaseStream.Position >= 4)
            {
                if (BitConverter.IsLittleEndian)
                    extendedFlags = BinaryStreamExtension.ReadLittleEndianUInt32(br);
                else
                    extendedFlags = br.ReadUInt32();
                // With flags 0x00000001 the extension consumes 4 + 8 + 1 = 13 bytes. With flags 0
                // it consumes 4 + 1 = 5, and the start time is skipped.
                if ((extendedFlags & TARGET_START_TIME_AVAILABLE) != 0)
                {
                    if (BitConverter.IsLittleEndian)
                        targetStartTime = BinaryStreamExtension.ReadLittleEndianUInt64(br);
                    else
                        targetStartTime = br.ReadUInt64();
                }
                // One trailing byte closes the extension whether or not the start time was
                // present.
                reservedByte = br.ReadByte();         // Reserved field for future use
            }
        }
    }

    /// <summary>
    /// Same query shape as EtcpResourceGetInfo but addressed to one POU of a resource. The reply
    /// stops after the resource name and has no extension.
    /// </summary>
    class EtcpResourceGetPouInfo : EtcpMessageProc
    {
        private byte reservedByte;
        private UInt16 resourceNumber;
        private UInt32 pouNumber;
        private byte resNameLength;
        private UInt32 resourceRdcc;
        private UInt32 resourceCrc;
        private UInt32 moduleCrc;
        private UInt32 moduleSize;
        private UInt32 compileDate;
        private UInt32 compileVersion;
        private UInt32 userVersion;
        private Boolean isModified;
        private Byte codeType;
        private IsaResourceMode resourceMode;
        private String resourceName;

        private const Byte ISA_RQ_RESPOU_INFOGET = 0x71;

        //resource code type
        public const Byte ISA_RESCODETYPE_TIC = 0x01;
        public const Byte ISA_RESCODETYPE_SCC = 0x02;

        public UInt16 ResourceNumber
        {
            get { return resourceNumber; }
        }

        public UInt32 ResourceRdcc
        {
            get { return resourceRdcc; }
        }

        public UInt32 ResourceCrc
        {
            get { return resourceCrc; }
        }

        public UInt32 ModuleCrc
        {
            get { return moduleCrc; }
        }

        public UInt32 ModuleSize
        {
            get { return moduleSize; }
        }

        public UInt32 CompileDate
        {
            get { return compileDate; }
        }

        public UInt32 CompileVersion
        {
            get { return compileVersion; }
        }

        public UInt32 UserVersion
        {
            get { return userVersion; }
        }

        public Boolean IsModified
        {
            get { return isModified; }
        }

        public Byte CodeType
        {
            get { return codeType; }
        }

        public IsaResourceMode ResourceMode
        {
            get { return resourceMode; }
        }

        public String ResourceName
        {
            get { return resourceName; }
        }

        public EtcpResourceGetPouInfo()
            : base()
        {
            requestCode = ISA_RQ_RESPOU_INFOGET;
            requestSize = 17;  // header + 1 reserved byte + 2 bytes resource # + 4 bytes POU #

            reservedByte = 0;
            resourceRdcc = 0;
            resourceCrc = 0;
            moduleCrc = 0;
            moduleSize = 0;
            compileDate = 0;
            compileVersion = 0;
            userVersion = 0;
            isModified = false;
            codeType = ISA_RESCODETYPE_TIC;
            resourceMode = IsaResourceMode.IsaResModeNoResource;
            resourceName = "";
        }

        // Send Resource Get Info command over ETCP
        public bool SendResourceGetPouInfo(NetworkStream theNetStream, BinaryReader br, UInt16 theResNumber, UInt32 thePouNumber, UInt16 notificationID)
        {
            try
            {
                bool returnStatus = true;

                resourceRdcc = 0;
                resourceCrc = 0;
                moduleCrc = 0;
                moduleSize = 0;
                compileDate = 0;
                compileVersion = 0;
                userVersion = 0;
                isModified = false;
                codeType = ISA_RESCODETYPE_TIC;
                resourceMode = IsaResourceMode.IsaResModeNoResource;
                resourceName = "";

                // Both numbers go into the request body. resourceNumber is later replaced by the
                // value read from the reply, while pouNumber keeps the value sent.
                resourceNumber = theResNumber;
                pouNumber = thePouNumber;

                // Returns Execute's result as is; exceptions are logged with a status and rethrown
                // below.
                returnStatus = Execute(theNetStream, br, notificationID);

                return returnStatus;
            }
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendResourceGetPouInfo : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendResourceGetPouInfo : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();              // see http://msdn.microsoft.com/en-us/library/system.idisposable.aspx 
            }
        }

        // Build Request body
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // Field order on the wire is retCheck, resource number, then POU number; unlike
            // EtcpResourceGetInfo, no reserved bytes follow.
            bw.Write((byte)retCheck);
            if (BitConverter.IsLittleEndian)
                BinaryStreamExtension.WriteLittleEndianUInt16(bw, resourceNumber);       // 2 bytes
            else
                bw.Write(resourceNumber);
            if (BitConverter.IsLittleEndian)
                BinaryStreamExtension.WriteLittleEndianUInt32(bw, pouNumber);      // 4 bytes
            else
                bw.Write(pouNumber);
        }

        // Read Response body
        public override void ReadBodyFromNet(BinaryReader br)
        {
            // Parses the same layout as EtcpResourceGetInfo up to and including the terminator
            // byte after the name; nothing after that byte is read.
            if (BitConverter.IsLittleEndian)
                resourceNumber = BinaryStreamExtension.ReadLittleEndianUInt16(br);  // 2 bytes
            else
                resourceNumber = br.ReadUInt16();
            reservedByte = br.ReadByte();         // Resource Number MSB
            reservedByte = br.ReadByte();         // Reserved field for future use
            reservedByte = br.ReadByte();         // Reserved field for future use
            reservedByte = br.ReadByte();         // Reserved field for future use
            if (BitConverter.IsLittleEndian)
                resourceRdcc = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            else
                resourceRdcc = br.ReadUInt32();
            if (BitConverter.IsLittleEndian)
                resourceCrc = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            else
                resourceCrc = br.ReadUInt32();
            if (BitConverter.IsLittleEndian)
                moduleCrc = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            else
                moduleCrc = br.ReadUInt32();
            if (BitConverter.IsLittleEndian)
                moduleSize = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            else
                moduleSize = br.ReadUInt32();
            if (BitConverter.IsLittleEndian)
                compileDate = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            else
                compileDate = br.ReadUInt32();
            if (BitConverter.IsLittleEndian)
                compileVersion = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            else
                compileVersion = br.ReadUInt32();
            if (BitConverter.IsLittleEndian)
                userVersion = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            else
                userVersion = br.ReadUInt32();
            isModified = br.ReadBoolean();        // 1-TRUE, 0-FALSE
            codeType = br.ReadByte();             // Code Type: 1-TIC, 2-SCC
            resourceMode = (IsaResourceMode)br.ReadSByte();   // Resource Mode
            resNameLength = br.ReadByte();        // Resource Name Length
            Char[] resourceNameByCharArray = new Char[resNameLength];
            resourceNameByCharArray = br.ReadChars(resourceNameByCharArray.Length);
            br.ReadByte();                        // EOS
            String resourceNameByString = new String(resourceNameByCharArray);
            resourceName = resourceNameByString;
        }
    }

    /// <summary>
    /// Fetches a single 4-byte RDCC value. The request carries one reserved byte, so requestSize is
    /// 10 + 1 = 11.
    /// </summary>
    class EtcpResourceGetRdcc : EtcpMessageProc
    {
        private byte reservedByte;
        private UInt32 resourceRdcc;

        private const Byte ISA_RQ_TGT_RDCCGET = 0x77;

        public UInt32 ResourceRdcc
        {
            get { return resourceRdcc; }
        }

        public EtcpResourceGetRdcc()
            : base()
        {
            requestCode = ISA_RQ_TGT_RDCCGET;
            requestSize = 11;
            reservedByte = 0;
            resourceRdcc = 0;
        }

        // Send Resource Get RDCC command over ETCP
        public bool SendResourceGetRdcc(NetworkStream theNetStream, BinaryReader br, UInt16 notificationID)
        {
            try
            {
                bool returnStatus = true;

                // Cleared first so a reply that is not parsed reads back as 0.
                resourceRdcc = 0;

                returnStatus = Execute(theNetStream, br, notificationID);

                return returnStatus;
            }
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendResourceGetRdcc : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendResourceGetRdcc : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();              // see http://msdn.microsoft.com/en-us/library/system.idisposable.aspx 
            }
        }

        // Build Request body
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write(reservedByte);         // Reserved field for future use       
        }

        // Read Response body
        public override void ReadBodyFromNet(BinaryReader br)
        {
            // The whole reply body is this one 4-byte word.
            if (BitConverter.IsLittleEndian)
                resourceRdcc = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            else
                resourceRdcc = br.ReadUInt32();
        }
    }

    /// <summary>
    /// Reads one state byte from the target. The request has no body, so requestSize stays at 10.
    /// </summary>
    class EtcpResourceGetState : EtcpMessageProc
    {
        private readonly byte ISA_RQ_CTL_KSTATEGET = 0x1e;
        private IsaResourceState resourceState;     // for response

        // Return State of resource
        public IsaResourceState ResourceState
        {
            get { return resourceState; }
        }

        public EtcpResourceGetState()
            : base()
        {
            requestCode = ISA_RQ_CTL_KSTATEGET;
            requestSize = 10;
        }

        // Send Resource Get State command over ETCP
        public bool SendResourceGetState(NetworkStream theNetStream, BinaryReader br, UInt16 notificationID)
        {
            try
            {
                bool returnStatus = true;
                // Starts at IsaResStateInvalid so a reply that is not parsed cannot be mistaken
                // for a real state.
                resourceState = IsaResourceState.IsaResStateInvalid;

                returnStatus = Execute(theNetStream, br, notificationID);

                return returnStatus;
            }
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                // This handler and the ones in EtcpResourceSaveCode log only the exception message
                // text; the other classes pass the exception object to the log.
                Form1.OPCLog.Error("SendResourceGetState : Timeout : " + ioe.Message);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendResourceGetState : Exception : " + e.Message);
                throw;
            }
            finally
            {
                Dispose();       
            }
        }

        // Build Request body
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // No body
        }

        // Read Response body
        public override void ReadBodyFromNet(BinaryReader br)
        {
            // The single reply byte is cast directly, so a byte outside the enum's named members
            // still yields an IsaResourceState value.
            resourceState = (IsaResourceState)br.ReadByte();
        }
    }

    /// <summary>
    /// Restore command with neither a request body nor a reply body; the caller gets only the
    /// result of Execute.
    /// </summary>
    class EtcpResourceRestore : EtcpMessageProc
    {
        private const byte ISA_RQ_CTL_RESRESTORE = 0x1b;

        public EtcpResourceRestore()
            : base()
        {
            requestCode = ISA_RQ_CTL_RESRESTORE;
            // Empty body, so the size is the bare 10.
            requestSize = 10;
        }

        // Send Resource Restore command over ETCP
        public bool SendResourceRestore(NetworkStream theNetStream, BinaryReader br, UInt16 notificationID)
        {
            try
            {
                bool returnStatus = true;

                returnStatus = Execute(theNetStream, br, notificationID);

                return returnStatus;
            }
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendResourceRestore : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendResourceRestore : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();              // see http://msdn.microsoft.com/en-us/library/system.idisposable.aspx 
            }
        }

        // Build Request body
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // No body
        }

        // Read Response body
        public override void ReadBodyFromNet(BinaryReader br)
        {
            // No body
        }
    }

    /// <summary>
    /// Save command whose body is the 4-byte flag word supplied by the caller: 10 + 4 = 14.
    /// </summary>
    class EtcpResourceSaveCode : EtcpMessageProc
    {
        private readonly byte ISA_RQ_CTL_RESSAVE = 0x1a;
        private UInt32 saveFlags;

        public EtcpResourceSaveCode()
            : base()
        {
            requestCode = ISA_RQ_CTL_RESSAVE;
            requestSize = 14;
        }

        // Send Resource Save command over ETCP
        public bool SendResourceSaveCode(NetworkStream theNetStream, BinaryReader br, UInt16 notificationID, UInt32 theSaveFlags)
        {
            try
            {
                bool returnStatus = true;

                // Stored before Execute so the flags are in place when BuildBodyForNet writes the
                // body.
                saveFlags = theSaveFlags;
                returnStatus = Execute(theNetStream, br, notificationID);

                return returnStatus;
            }
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendResourceGetState : Timeout : " + ioe.Message);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendResourceGetState : Exception : " + e.Message);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        // Build Request body
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // The flags are the whole request body.
            if (BitConverter.IsLittleEndian)
                BinaryStreamExtension.WriteLittleEndianUInt32(bw, saveFlags);
            else
                bw.Write(saveFlags);
        }

        // Read Response body
        public override void ReadBodyFromNet(BinaryReader br)
        {
            // The 4-byte reply overwrites saveFlags, so after the call the field holds the value
            // read back rather than the one sent.
            if (BitConverter.IsLittleEndian)
                saveFlags = BinaryStreamExtension.ReadLittleEndianUInt32(br);
            else
                saveFlags = br.ReadUInt32();
        }
    }

    /// <summary>
    /// Start command with empty request and reply bodies; requestSize is the bare 10.
    /// </summary>
    class EtcpResourceStart : EtcpMessageProc
    {
        private const byte ISA_RQ_CTL_RESSTART = 0x18;

        public EtcpResourceStart()
            : base()
        {
            requestCode = ISA_RQ_CTL_RESSTART;
            requestSize = 10;
        }

        // Send Resource Start command over ETCP
        public bool SendResourceStart(NetworkStream theNetStream, BinaryReader br, UInt16 notificationID)
        {
            try
            {
                bool returnStatus = true;

                returnStatus = Execute(theNetStream, br, notificationID);

                return returnStatus;
            }
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendResourceStart : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendResourceStart : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();              // see http://msdn.microsoft.com/en-us/library/system.idisposable.aspx 
            }
        }

        // Build Request body
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // No body
        }

        // Read Response body
        public override void ReadBodyFromNet(BinaryReader br)
        {
            // No body
        }
    }

    /// <summary>
    /// Stop command. Its entry point is named ExecuteResourceStop, but it follows the same catch,
    /// log, rethrow and Dispose pattern as the Send methods.
    /// </summary>
    class EtcpResourceStop : EtcpMessageProc
    {
        private const byte ISA_RQ_CTL_RESSTOP = 0x19;

        public EtcpResourceStop()
            : base()
        {
            requestCode = ISA_RQ_CTL_RESSTOP;
            requestSize = 10;
        }

        // Execute Resource Stop command over ETCP
        public bool ExecuteResourceStop(NetworkStream theNetStream, BinaryReader br, UInt16 notificationID)
        {
            try
            {
                bool returnStatus = true;

                // Nothing is stored before the call because this command carries no parameters.
                returnStatus = Execute(theNetStream, br, notificationID);

                return returnStatus;
            }
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("ExecuteResourceStop : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("ExecuteResourceStop : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();              // see http://msdn.microsoft.com/en-us/library/system.idisposable.aspx 
            }
        }

        // Build Request body
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // No body
        }

        // Read Response body
        public override void ReadBodyFromNet(BinaryReader br)
        {
            // No body
        }
    }

    /// <summary>
    /// Restricted access request. The name given to the constructor is kept in IdentificationName,
    /// and both body overrides are empty.
    /// </summary>
    class EtcpRestrictedAccessReq : EtcpMessageProc
    {
        private const byte ISA_RQ_REST_ACC_REQ = 0x7E;
        private String identificationName;

        public String IdentificationName
        {
            get { return identificationName; }
            set { identificationName = value; }
        }

        /// <summary>
        /// Assigns the name through the public setter before the request code and size are fixed.
        /// </summary>
        public EtcpRestrictedAccessReq(String IdName)
            : base()
        {
            IdentificationName = IdName;
            requestCode = ISA_RQ_REST_ACC_REQ;
            requestSize = 75;
        }

        // Send Restricted Access Request command over ETCP
        public bool SendRestrictedAccessRequest(NetworkStream theNetStream, BinaryReader br, UInt16 notificationID)
        {
            try
            {
                bool returnStatus = true;

                returnStatus = Execute(theNetStream, br, notificationID);

                return returnStatus;
            }
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendRestrictedAccessRequest : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendRestrictedAccessRequest : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();              // see http://msdn.microsoft.com/en-us/library/system.idisposable.aspx 
            }
        }

        // Build Request body
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // No body
        }

        // Read Response body
        public override void ReadBodyFromNet(BinaryReader br)
        {
            // No body
        }
    }

    /// <summary>
    /// Serializes a start-dialog body through IBodySerialization rather than as an EtcpMessageProc,
    /// so it has no request code, size or Execute of its own.
    /// </summary>
    class EtcpStartDialogBody : IBodySerialization
    {
        private UInt16 resourceNumber;   // 2 bytes optional - if Server didn't started - NOT supported for now
        private byte integrityFlag1;      // 1 byte  ;       Send 0xaa  (to check)
        private UInt16 clientNumber;       //2 bytes optional
        private UInt32 dialogVersion;      // 4 bytes optional
        private byte integrityFlag2;      // 1 byte  ;       Send 0xaa  (to check)

        /// <summary>
        /// Leaves every field at zero, including both integrity bytes; only the three-argument
        /// constructor sets them to 0xaa.
        /// </summary>
        public EtcpStartDialogBody()
        {
        }

        /// <summary>
        /// Both integrity bytes are set to 0xaa here, bracketing the client number and dialog
        /// version in the written body.
        /// </summary>
        public EtcpStartDialogBody(UInt16 resNum, UInt16 clientNum, UInt32 dlgVer)
        {
            resourceNumber = resNum;
            integrityFlag1 = 0xaa;
            clientNumber = clientNum;
            dialogVersion = dlgVer;
            integrityFlag2 = 0xaa;
        }

        /// <summary>
        /// Writes 2 + 1 + 2 + 4 + 1 = 10 bytes, in this order: resource number, first 0xaa byte,
        /// client number, dialog version, second 0xaa byte.
        /// </summary>
        public void BuildBodyForNet(BinaryWriter bw)
        {
            if (BitConverter.IsLittleEndian)
                BinaryStreamExtension.WriteLittleEndianUInt16(bw, resourceNumber);         // 2 bytes optional - if Server didn't started - NOT supported for now
            else
                bw.Write(resourceNumber);
            bw.Write(integrityFlag1);      // 1 byte  ;       Send 0xaa  (to check)
            if (BitConverter.IsLittleEndian)
                BinaryStreamExtension.WriteLittleEndianUInt16(bw, clientNumber);           //2 bytes optional
            else
                bw.Write(clientNumber);
            if (BitConverter.IsLittleEndian)
                BinaryStreamExtension.WriteLittleEndianUInt32(bw, dialogVersion);          // 4 bytes optional
            else
                bw.Write(dialogVersion);
            bw.Write(integrityFlag2);      // 1 byte  ;       Send 0xaa  (to check)
        }

        /// <summary>
        /// Reads nothing, so any response bytes stay unread in the reader.
        /// </summary>
        public void ReadBodyFromNet(BinaryReader br)
        {
        }
    }

    /// <summary>
    /// Storage cleanup command. The request holds one reserved byte (10 + 1 = 11), and nothing is
    /// parsed from the reply.
    /// </summary>
    class EtcpStorageCleanup : EtcpMessageProc
    {
        private byte reservedByte;
        private const byte ISA_RQ_CMG_CLEANUP = 0x5a;

        public EtcpStorageCleanup()
            : base()
        {
            requestCode = ISA_RQ_CMG_CLEANUP;
            requestSize = 11;
            reservedByte = 0;
        }

        // Send Storage Cleanup command over ETCP
        public bool SendStorageCleanup(NetworkStream theNetStream, BinaryReader br, UInt16 notificationID)
        {
            try
            {
                bool returnStatus = true;

                returnStatus = Execute(theNetStream, br, notificationID);

                return returnStatus;
            }
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendStorageCleanup : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendStorageCleanup : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();              // see http://msdn.microsoft.com/en-us/library/system.idisposable.aspx 
            }
        }

        // Build Request body
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write(reservedByte);           // Reserved field for future use
        }

        // Read Response body
        public override void ReadBodyFromNet(BinaryReader br)
        {
            // No body
        }
    }

    /// <summary>
    /// Terminates a numbered resource. The body is the retCode byte followed by the 2-byte resource
    /// number: 10 + 1 + 2 = 13.
    /// </summary>
    class EtcpTerminateResource : EtcpMessageProc
    {
        private byte retCode;
        private UInt16 resourceNumber;
        private const byte ISA_RQ_CMG_KER_TERMINATE = 0x51;

        public EtcpTerminateResource() 
            : base()
        {
            requestCode = ISA_RQ_CMG_KER_TERMINATE;
            requestSize = 13;
            retCode = 0;
        }

        // Send Terminate P/R command over ETCP
        public bool SendTerminateResource(NetworkStream theNetStream, BinaryReader br, UInt16 resNumber, UInt16 notificationID)
        {
            try
            {
                bool returnStatus = true;

                // Stored before Execute so BuildBodyForNet has the number to write; nothing is
                // read back from the reply.
                resourceNumber = resNumber;

                returnStatus = Execute(theNetStream, br, notificationID);

                return returnStatus;
            }
            catch (IOException ioe)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendTerminateResource : Timeout ", ioe);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendTerminateResource : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();              // see http://msdn.microsoft.com/en-us/library/system.idisposable.aspx 
            }
        }

        // Build Request body
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // retCode is set to 0 in the constructor and changed nowhere in this class, so this
            // first body byte is zero.
            bw.Write(retCode);
            if (BitConverter.IsLittleEndian)
                BinaryStreamExtension.WriteLittleEndianUInt16(bw, resourceNumber);
            else
                bw.Write(resourceNumber);
        }

        // Read Response body
        public override void ReadBodyFromNet(BinaryReader br)
        {
            // No body
        }
    }
}
