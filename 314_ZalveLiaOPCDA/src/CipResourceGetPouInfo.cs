/*
 * Asks the controller for information on one program unit of a resource and keeps the decoded
 * reply for the read-only properties. A caller sets the resource and unit numbers through
 * SendResourceGetPouInfo, which clears the earlier results and hands off to the inherited
 * SendMessage. BuildBodyForNet writes the request body, and ReadBodyFromNet parses the reply into
 * the fields. The instance is disposed on every exit from the send method, whether it succeeds,
 * fails or rethrows.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    class CipResourceGetPouInfo : CipMessageProc
    {
        const byte ISA_RQ_RESPOU_INFOGET = 0x71;
        /// <summary>
        /// codeType starts at the TIC value in the constructor and again before each send; after
        /// that it holds whatever byte the reply carries, which need not equal either constant.
        /// </summary>
        public const byte ISA_RESCODETYPE_TIC = 0x01;		// TIC code
        public const byte ISA_RESCODETYPE_SCC = 0x02;

        /// <summary>
        /// Receives each of the four padding bytes that follow the resource number in the reply, so
        /// only the last of them is kept.
        /// </summary>
        byte reservedByte;
        ushort resourceNumber;
        uint pouNumber;
        /// <summary>
        /// The count of characters that ReadBodyFromNet reads for the name, from 0 to 255.
        /// </summary>
        byte resNameLength;
        uint resourceRdcc;
        uint resourceCrc;
        uint moduleCrc;
        uint moduleSize;
        uint compileDate;
        uint compileVersion;
        uint userVersion;
        Boolean isModified;
        byte codeType;
        IsaResourceMode resourceMode;
        string resourceName;

        public ushort ResourceNumber
        {
            get { return resourceNumber; } 
        }
        public uint ResourceRdcc
        {
            get { return resourceRdcc; }
        }
        public uint ResourceCrc
        {
            get { return resourceCrc; }
        }
        public uint ModuleCrc
        {
            get { return moduleCrc; }
        }
        public uint ModuleSize
        {
            get { return moduleSize; }
        }
        public uint CompileDate
        {
            get { return compileDate; }
        }
        public uint CompileVersion
        {
            get { return compileVersion; }
        }
        public uint UserVersion
        {
            get { return userVersion; }
        }
        public Boolean IsModified
        {
            get { return isModified; }
        }
        public byte CodeType
        {
            get { return codeType; }
        }
        public IsaResourceMode ResourceMode
        {
            get { return resourceMode; }
        }
        public string ResourceName
        {
            get { return resourceName; }
        }


        public CipResourceGetPouInfo()
            : base()
        {
            this.requestCode = ISA_RQ_RESPOU_INFOGET;
            // The body is one leading byte, a ushort resource number and a uint unit number, so
            // the request is the header plus 7 bytes.
            this.requestSize = CipMessageProc.ISA_HEADER_LENGTH + 1 + 2 + 4;

            this.reservedByte = 0;
            this.resourceRdcc = 0;
            this.resourceCrc = 0;
            this.moduleCrc = 0;
            this.moduleSize = 0;
            this.compileDate = 0;
            this.compileVersion = 0;
            this.userVersion = 0;
            this.isModified = false;
            this.codeType = CipResourceGetPouInfo.ISA_RESCODETYPE_TIC;
            this.resourceMode = IsaResourceMode.IsaResModeNoResource;
            this.resourceName = "";
        }


        /// <summary>
        /// Returns whatever SendMessage returns, passing 15000 as its last argument; exceptions are
        /// logged and rethrown rather than turned into false.
        /// </summary>
        public Boolean SendResourceGetPouInfo(NetworkStream theNetStream, BinaryReader br, ushort theResNumber, uint thePouNumber, ushort notificationID)
        {
            Boolean retCheck = true;
            try
            {
                // The results are cleared before sending, so that values from an earlier call on
                // the same instance cannot be read back when this reply is not parsed.
                this.resourceRdcc = 0;
                this.resourceCrc = 0;
                this.moduleCrc = 0;
                this.moduleSize = 0;
                this.compileDate = 0;
                this.compileVersion = 0;
                this.userVersion = 0;
                this.isModified = false;
                this.codeType = CipResourceGetPouInfo.ISA_RESCODETYPE_TIC;
                this.resourceMode = IsaResourceMode.IsaResModeNoResource;
                this.resourceName = "";

                // BuildBodyForNet serializes these two fields, so they must be set before
                // SendMessage runs.
                this.resourceNumber = theResNumber;
                this.pouNumber = thePouNumber;

                retCheck = SendMessage(theNetStream, br, notificationID, 15000);
            }
            catch (System.IO.IOException ex1)
            {
                // An IOException is recorded as the timeout status; every other exception is
                // recorded as a system exception. In both cases the exception is then rethrown.
                this.etcpStatus = EtcpError.Etcp_Err_TimeOut;
                Form1.OPCLog.Error("SendResourceGetPouInfo : Timeout ", ex1);
                throw;
            }
            catch (System.Exception eX)
            {
                this.etcpStatus = EtcpError.Etcp_Err_SystemException;
                Form1.OPCLog.Error("SendResourceGetPouInfo : Exception ", eX);
                throw;
            }
            finally
            {
                // Runs on the normal return and also on a rethrow.
                this.Dispose();
            }

            return retCheck;
        }


        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // The first body byte is the inherited retCheck member cast to a byte. It accounts for
            // the extra 1 in requestSize.
            bw.Write((byte)this.retCheck);
            // The byte order is chosen by host: little-endian hosts go through the
            // WriteLittleEndian helper, and other hosts use BinaryWriter.Write.
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt16(this.resourceNumber);
            }
            else
            {
                bw.Write(this.resourceNumber);
            }
            if (BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(this.pouNumber);
            }
            else
            {
                bw.Write(this.pouNumber);
            }
        }


        /// <summary>
        /// Reply layout: ushort resource, 4 padding bytes, seven uints, a bool, the code type, the
        /// mode, the name length N, N characters and one trailing byte. That is 39+N bytes in all,
        /// for example 43 bytes when the name is "RES1".
        /// </summary>
        public override void ReadBodyFromNet(BinaryReader br)
        {
            if (BitConverter.IsLittleEndian)
            {
                this.resourceNumber = br.ReadLittleEndianUInt16();
            }
            else
            {
                this.resourceNumber = br.ReadUInt16();
            }
            this.reservedByte = br.ReadByte();
            this.reservedByte = br.ReadByte();
            this.reservedByte = br.ReadByte();
            this.reservedByte = br.ReadByte();

            if (BitConverter.IsLittleEndian)
            {
                this.resourceRdcc = br.ReadLittleEndianUInt32();
            }
            else
            {
                this.resourceRdcc = br.ReadUInt32();
            }
            if (BitConverter.IsLittleEndian)
            {
                this.resourceCrc = br.ReadLittleEndianUInt32();
            }
            else
            {
                this.resourceCrc = br.ReadUInt32();
            }
            if (BitConverter.IsLittleEndian)
            {
                this.moduleCrc = br.ReadLittleEndianUInt32();
            }
            else
            {
                this.moduleCrc = br.ReadUInt32();
            }
            if (BitConverter.IsLittleEndian)
            {
                this.moduleSize = br.ReadLittleEndianUInt32();
            }
            else
            {
                this.moduleSize = br.ReadUInt32();
            }
            if (BitConverter.IsLittleEndian)
            {
                this.compileDate = br.ReadLittleEndianUInt32();
            }
            else
            {
                this.compileDate = br.ReadUInt32();
            }
            if (BitConverter.IsLittleEndian)
            {
                this.compileVersion = br.ReadLittleEndianUInt32();
            }
            else
            {
                this.compileVersion = br.ReadUInt32();
            }
            if (BitConverter.IsLittleEndian)
            {
                this.userVersion = br.ReadLittleEndianUInt32();
            }
            else
            {
                this.userVersion = br.ReadUInt32();
            }
            this.isModified = br.ReadBoolean();
            this.codeType = br.ReadByte();
            // The mode is read as a signed byte and cast to the enum. A value the enum does not
            // name is kept as its raw number, because C# enum casts do not check the value.
            this.resourceMode = (IsaResourceMode)br.ReadSByte();
            this.resNameLength = br.ReadByte();
            // When resNameLength is 0, no characters are read and resourceName becomes the empty
            // string, but the trailing byte is still consumed.
            char[] readChars = new char[this.resNameLength];
            readChars = br.ReadChars(readChars.Length);
            // The byte after the name is consumed and thrown away, which keeps the reader aligned
            // past the end of the body.
            br.ReadByte();
            string theString = new string(readChars);
            this.resourceName = theString;
        }
    }
}
