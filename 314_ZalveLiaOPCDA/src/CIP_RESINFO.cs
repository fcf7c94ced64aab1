/*
 * Defines three resource requests built on CipMessageProc: a CRC check, a capabilities query and a
 * resource info query. Each constructor sets the inherited requestCode and requestSize. Each Send
 * method resets or stores its request fields, hands the exchange to the base class SendMessage,
 * and calls Dispose in finally. The overrides of BuildBodyForNet and ReadBodyFromNet define the
 * request body bytes and how answer bytes fill the getters.
 */
using System;
using System.Net.Sockets;
using System.IO;

using ZalveLia.Opc.Api;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// Sends a CRC value to the device. No answer body fields are decoded, so the outcome is only
    /// the bool returned by SendMessage and the base class status.
    /// </summary>
    class CipResourceCheckCrc : CipMessageProc
    {
        // Resource CRC check request, CMD = 0x76, SIZE = 16
        private const byte ISA_RQ_RES_RDBCRCCHK = 0x76;

        // Resource info answer return codes
        private const byte ISA_RC_BADRDBCRC = 0x78;

        // Resource info request 
        private readonly byte reservedByte;
        /// <summary>
        /// Set by SendResourceCheckCrc just before SendMessage, so BuildBodyForNet writes the
        /// caller's value.
        /// </summary>
        private uint crcToCheck;

        public CipResourceCheckCrc()
        {
            requestCode = ISA_RQ_RES_RDBCRCCHK;
            // BuildBodyForNet writes 2 + 4 = 6 body bytes, leaving 10 of the 16 for the header.
            // The same 10 remains in the other two classes: 11 - 1 and 17 - 7.
            requestSize = 16;	// Header + BYTE rdbNumber + Reserved + DWORD dwCrcToUse
            reservedByte = 0;
        }

        /// <summary>
        /// An IOException sets a timeout status and any other exception a system status. Both are
        /// logged and rethrown. Dispose runs after every call, whether it returned or threw.
        /// </summary>
        public bool SendResourceCheckCrc(NetworkStream theNetStream, BinaryReader br, uint theCrcToCheck, ushort notificationID)
        {
            try
            {

                bool success = true;

                crcToCheck = theCrcToCheck;

                success = this.SendMessage(theNetStream, br, notificationID, 15000);

                return success;
            }
            catch (IOException e)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendResourceCheckCrc : Timeout ", e);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendResourceCheckCrc : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();
            }
        }
        /// <summary>
        /// The body is two zero bytes followed by the 4-byte CRC.
        /// </summary>
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write(reservedByte);
            bw.Write(reservedByte);

            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(crcToCheck);
            }
            else
            {
                bw.Write(crcToCheck);
            }
        }
        public override void ReadBodyFromNet(BinaryReader br)
        {
        }
    }



    // Resource Get Capabilities
    class CipResourceGetCapabilities : CipMessageProc
    {
        // Resource Capabilities Get request, CMD = 0x78, SIZE = 11
        private const byte ISA_RQ_RES_CAP_GET = 0x78;

        /// <summary>
        /// Bit masks for ResourceCapabilities. A feature is present when the bitwise AND with its
        /// mask is non-zero, for example (caps &amp; ISA_RES_CAPS_LINT) != 0.
        /// </summary>
        public const uint ISA_RES_CAPS_STEP_DEBUG = 0x00000001;   /* Supports single stepping */
        public const uint ISA_RES_CAPS_LONG_JUMPS = 0x00000002;   /* Supports long jumps */
        public const uint ISA_RES_CAPS_ADDR_VARREFRESH = 0x00000004;   /* Addr type support refresh of index based vars */
        public const uint ISA_RES_CAPS_NEW_BINDINGS = 0x00000008;   /* Supports extended bindings */
        public const uint ISA_RES_CAPS_LINT = 0x00000010;   /* Supports LINT */
        public const uint ISA_RES_CAPS_LREAL = 0x00000020;   /* Supports LREAL */
        public const uint ISA_RES_CAPS_INFOGET_EXT = 0x00000040;   /* Supports extended info. get */
        public const uint ISA_RES_CAPS_SOE = 0x00000080;   /* Supports SOE */
        public const uint ISA_RES_CAPS_MODBUS = 0x00000100;   /* Supports Modbus */
        public const uint ISA_RES_CAPS_NEW_BIND_CONS_UPD = 0x00000200;   /* Supports improved binding consumer update handling */
        public const uint ISA_RES_CAPS_LOCK_COMPLEX = 0x00000400;   /* Supports locking of complex variables and some standard functions */
        public const uint ISA_RES_CAPS_OPT_TIC = 0x00000800;   /* Supports enhanced TIC */
        public const uint ISA_RES_CAPS_MICRO_CYC_TIME = 0x00001000;   /* Supports micro cycle time */
        public const uint ISA_RES_CAPS_ENH_ONLINE_CHANGE = 0x00002000;   /* Supports enhanced online change: Prohibited == Blocker */
        public const uint ISA_RES_CAPS_SRV61850 = 0x00004000;   /* Supports 61850 Server */

        // Request body content
        private readonly byte reservedByte;

        // Answer body content
        private byte resourceVersionMajor;
        private byte resourceVersionMinor;
        /// <summary>
        /// Zero until an answer body has been read, because SendResourceGetCapabilities clears it
        /// before each exchange.
        /// </summary>
        private uint resourceCapabilities;
        /// <summary>
        /// Receives each of the three trailing reserved dwords in turn. Only the last one remains,
        /// and nothing reads it.
        /// </summary>
        private uint reservedDword;

        public byte ResourceVersionMajor
        {
            get
            {
                return resourceVersionMajor;
            }
        }

        public byte ResourceVersionMinor
        {
            get
            {
                return resourceVersionMinor;
            }
        }

        public uint ResourceCapabilities
        {
            get
            {
                return resourceCapabilities;
            }
        }

        // Constructor
        public CipResourceGetCapabilities()
        {
            // Initialize variables
            requestCode = ISA_RQ_RES_CAP_GET;
            // Request body is the single reserved byte written by BuildBodyForNet.
            requestSize = 11;		// Header + Rdb number		

            reservedByte = 0;

            resourceVersionMinor = 0;
            resourceVersionMajor = 0;
            resourceCapabilities = 0;
        }

        /// <summary>
        /// The version and capability fields are cleared first, so if no answer body is decoded
        /// they read as zero rather than as values from an earlier call.
        /// </summary>
        public bool SendResourceGetCapabilities(NetworkStream theNetStream, BinaryReader br, ushort notificationID)
        {
            try
            {
                bool success = true;

                // Prepare variables
                resourceVersionMajor = 0;
                resourceVersionMinor = 0;
                resourceCapabilities = 0;

                // Call base class method
                success = this.SendMessage(theNetStream, br, notificationID, 15000);

                return success;
            }
            catch (IOException e)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendResourceGetCapabilities : Timeout ", e);
                throw;
            }
            catch (Exception e)
            {
                etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendResourceGetCapabilities : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();
            }
        }

        // Derivated from mediatorRequest to get the messages content

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write(reservedByte);
        }

        /// <summary>
        /// Consumes 18 bytes in all: major and minor version bytes, the 4-byte capability mask,
        /// then three reserved dwords.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
            resourceVersionMajor = br.ReadByte();
            resourceVersionMinor = br.ReadByte();

            if (BitConverter.IsLittleEndian)
            {
                resourceCapabilities = br.ReadLittleEndianUInt32();
            }
            else
            {
                resourceCapabilities = br.ReadUInt32();
            }

            if (BitConverter.IsLittleEndian)
            {
                reservedDword = br.ReadLittleEndianUInt32();	//DWORD reserved 
            }
            else
            {
                reservedDword = br.ReadUInt32();	//DWORD reserved 
            }

            if (BitConverter.IsLittleEndian)
            {
                reservedDword = br.ReadLittleEndianUInt32();	//DWORD reserved 
            }
            else
            {
                reservedDword = br.ReadUInt32();	//DWORD reserved 
            }

            if (BitConverter.IsLittleEndian)
            {
                reservedDword = br.ReadLittleEndianUInt32();	//DWORD reserved 
            }
            else
            {
                reservedDword = br.ReadUInt32();	//DWORD reserved 
            }
        }
    }//class CipResourceGetCapabilities : CipMessageProc


    /// <summary>
    /// Queries one resource by number. ReadBodyFromNet parses the answer into CRCs, sizes,
    /// versions, mode, code type and name, and the getters expose them.
    /// </summary>
    class CipResourceGetInfo : CipMessageProc
    {
        // Resource info request, CMD = 0x70, SIZE = 17
        private const byte ISA_RQ_RES_INFOGET = 0x70;

        // Resource code types
        public const byte ISA_RESCODETYPE_TIC = 1;
        /// <summary>
        /// Values for CodeType. TIC is the default that the constructor and each send restore
        /// before an answer arrives.
        /// </summary>
        public const byte ISA_RESCODETYPE_SCC = 2;

        // Resource info request 
        private byte reservedByte;
        private ushort resourceNumber;

        // Resource info answer 
        private byte resNameLength;
        private uint resourceRdcc;
        private uint resourceCrc;
        private uint moduleCrc;
        private uint moduleSize;
        private uint compileDate;
        private uint compileVersion;
        private uint userVersion;
        private bool isModified;
        private byte codeType;
        /// <summary>
        /// Defaults to IsaResModeNoResource until an answer is decoded.
        /// </summary>
        private IsaResourceMode resourceMode;
        private string resourceName;

        public ushort ResourceNumber
        {
            get
            {
                return resourceNumber;
            }
        }

        public uint ResourceRdcc
        {
            get
            {
                return resourceRdcc;
            }
        }

        public uint ResourceCrc
        {
            get
            {
                return resourceCrc;
            }
        }

        public uint ModuleCrc
        {
            get
            {
                return moduleCrc;
            }
        }

        public uint ModuleSize
        {
            get
            {
                return moduleSize;
            }
        }

        public uint CompileDate
        {
            get
            {
                return compileDate;
            }
        }

        public uint CompileVersion
        {
            get
            {
                return compileVersion;
            }
        }

        public uint UserVersion
        {
            get
            {
                return userVersion;
            }
        }

        public bool IsModified
        {
            get
            {
                return isModified;
            }
        }

        public byte CodeType
        {
            get
            {
                return codeType;
            }
        }

        public IsaResourceMode ResourceMode
        {
            get
            {
                return resourceMode;
            }
        }

        public string ResourceName
        {
            get
            {
                return resourceName;
            }
        }

        // Construnctor
        public CipResourceGetInfo()
        {
            // Request message header
            requestCode = ISA_RQ_RES_INFOGET;
            // Body is 1 + 2 + 4 = 7 bytes: one leading byte, the 2-byte resource number and four
            // reserved bytes.
            requestSize = 17;	// Header + BYTE + UINT resourceNumber + 4 reserved bytes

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
            codeType = ISA_RESCODETYPE_TIC;
            resourceMode = IsaResourceMode.IsaResModeNoResource;
            resourceName = "";
        }

        /// <summary>
        /// Every answer field is reset before the exchange, so a call that decodes no answer leaves
        /// defaults rather than data from an earlier resource. Exception handling and Dispose
        /// follow the same pattern as the other two classes.
        /// </summary>
        public bool SendResourceGetInfo(NetworkStream theNetStream, BinaryReader br, ushort resNumber, ushort notificationID)
        {
            try
            {
                bool success = true;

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

                // Stored before SendMessage so BuildBodyForNet writes it. ReadBodyFromNet later
                // overwrites it with the number the device returns.
                resourceNumber = resNumber;

                success = this.SendMessage(theNetStream, br, notificationID, 15000);

                return success;
            }
            catch (IOException e)
            {
                etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendResourceGetInfo : Timeout ", e);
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
                Dispose();
            }
        }

        // Derivated from mediatorRequest to get the messages content

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            bw.Write((byte)(retCheck));

            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt16(resourceNumber);
            }
            else
            {
                bw.Write((ushort)resourceNumber);
            }

            bw.Write(reservedByte);
            bw.Write(reservedByte);
            bw.Write(reservedByte);
            bw.Write(reservedByte);

        }

        /// <summary>
        /// Fixed part is 2 + 4 + 7 × 4 + 1 + 1 + 1 + 1 = 38 bytes, followed by the name characters
        /// and a terminating byte. A name length of 6 therefore consumes 38 + 6 + 1 = 45 bytes.
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
            if (BitConverter.IsLittleEndian)
            {
                resourceNumber = br.ReadLittleEndianUInt16();
            }
            else
            {
                resourceNumber = br.ReadUInt16();
            }

            // The four reserved bytes are read only to move the stream past them, and each one
            // overwrites reservedByte.
            reservedByte = br.ReadByte();
            reservedByte = br.ReadByte();
            reservedByte = br.ReadByte();
            reservedByte = br.ReadByte();


            if (BitConverter.IsLittleEndian)
            {
                resourceRdcc = br.ReadLittleEndianUInt32();
            }
            else
            {
                resourceRdcc = br.ReadUInt32();
            }

            if (BitConverter.IsLittleEndian)
            {
                resourceCrc = br.ReadLittleEndianUInt32();
            }
            else
            {
                resourceCrc = br.ReadUInt32();
            }

            
            if (BitConverter.IsLittleEndian)
            {
                moduleCrc = br.ReadLittleEndianUInt32();
            }
            else
            {
                moduleCrc = br.ReadUInt32();
            }

            
            if (BitConverter.IsLittleEndian)
            {
                moduleSize = br.ReadLittleEndianUInt32();
            }
            else
            {
                moduleSize = br.ReadUInt32();
            }

            if (BitConverter.IsLittleEndian)
            {
                compileDate = br.ReadLittleEndianUInt32();
            }
            else
            {
                compileDate = br.ReadUInt32();
            }

            if (BitConverter.IsLittleEndian)
            {
                compileVersion = br.ReadLittleEndianUInt32();
            }
            else
            {
                compileVersion = br.ReadUInt32();
            }

            if (BitConverter.IsLittleEndian)
            {
                userVersion = br.ReadLittleEndianUInt32();
            }
            else
            {
                userVersion = br.ReadUInt32();
            }
            

            isModified = br.ReadBoolean();

            codeType = br.ReadByte();


            // The mode is read as a signed byte and cast to IsaResourceMode.
            resourceMode = (IsaResourceMode)br.ReadSByte();

            // A length of 0 yields an empty name, but the terminating byte is still read.
            resNameLength = br.ReadByte();

            // Read the character array
            char[] chArrResourceName = new char[resNameLength];
            chArrResourceName = br.ReadChars(chArrResourceName.Length);
            // Consumes the terminator so that the stream ends just past this body.
            br.ReadByte(); //Read the last '\0'

            String resName = new string(chArrResourceName);

            resourceName = resName;

        }
    }
}
