using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    /*************************************************************************
     * class        :   RsiResourceGetInfo
     * Function     :   This class encapsulates all the information that is needed to
                        get information about an ZalveLia resource.  The action begins
                        with a call to SendResourceGetInfo.  The information obtained by the
                        request is stored in member data.  The other public methods are
                        access methods to the member data (GET ONLY).

     * Inherits     :   RsiMessageProc
     * **********************************************************************/
    internal class RsiResourceGetInfo : RsiMessageProc
    {
        /***************** Class Constants *************/
        private const byte ISA_RQ_RES_INFOGET = 112;
        /// <summary>
        /// Code type values reported by the target; the constructor and each send reset codeType to
        /// the TIC value until a response overwrites it.
        /// </summary>
        public const byte ISA_RESCODETYPE_TIC = 1;
        public const byte ISA_RESCODETYPE_SCC = 2;

        // external use
        public const uint TARGET_START_TIME_AVAILABLE = 0x00000001;    // Flag : extended flag use Extended Flag.

        /***************** Class data ******************/
        private byte reservedByte;
        private ushort resourceNumber;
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
        private IsaResourceMode resourceMode;
        private string resourceName;

        //new added from firmware version 11.
        private uint extendedFlags;
        private ulong targetStartTime;

        #region Properties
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

        public bool IsModified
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



        //New added from firmware version 11.
        public UInt32 ExtendedFlags
        {
            get { return extendedFlags; }
        }

        public UInt64 TargetStartTime
        {
            get { return targetStartTime; }
        }

        #endregion

        public RsiResourceGetInfo()
        {
            requestCode = ISA_RQ_RES_INFOGET;   
            // Header plus body length: the fixed header is 16 bytes (as counted in
            // RsiUploadFilePacket), so 28 leaves 12 body bytes, while BuildBodyForNet writes 7.
            requestSize = 28;       // fixed legth for now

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

        /*************************************************************************
         * Member        :   SendResourceGetInfo

         * Description        :   Send Resource GetInfo Request to the ZalveLia OPC SERVER.
                                  Once the request has been sent, the response 
                                  only requires to read back the contents. 
                                  In here, check the size of requestSize because the size of length
                                  is variable and there can be lot of unsuccess reason.  
                                  So it needs more information.
         * Parameters   :
            theNetStream    [IN]: Network stream.
            br              [IN]: Network stream reader.
            resNumber       [IN]: Resource number.  This value is usually set to 1 in GENERAL.
            destResNumber   [IN]: Destination resource number.
            rsiChannel      [IN]: rsiChannel value to be used.
         * Return       :   true : success 
                            false (returns an exception)
         * *********************************************************************/
        public bool SendResourceGetInfo(Stream theNetStream, BinaryReader br, ushort resNumber, ushort destResNumber, ushort rsiChannel)
        {
            try
            {
                bool success = true;

                // Every result field is cleared before sending, so if the exchange fails the
                // caller sees zeros and the no-resource mode instead of values from an earlier
                // call.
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

                // The requested resource number goes into the request body; destResNumber only
                // routes the message.
                resourceNumber = resNumber;

                // Exceptions are logged, given an rsiStatus and rethrown, so a false return only
                // comes from SendMessage itself.
                success = SendMessage(theNetStream, br, destResNumber, rsiChannel);

                return success;
            }
            catch (System.IO.IOException ex)
            {
                rsiStatus = RsiError.Rsi_Err_TimeOut;

                Form1.OPCLog.Error("SendResourceGetInfo : Timeout ", ex);
                throw;
            }
            catch (System.Exception e)
            {
                rsiStatus = RsiError.Rsi_Err_SystemException;

                Form1.OPCLog.Error("SendResourceGetInfo : Exception ", e);
                throw;
            }
            finally
            {
                // Dispose runs on every path, including success and rethrow, so this instance
                // should not be reused after the call without knowing what Dispose releases.
                Dispose();
            }
        }



        /*************************************************************************
        * Member        :   BuildBodyForNet

        * Description   :   Build body to send to the in ZalveLia Plc OPC SERVER.

        * Parameters    : bw [IN]: Buf to send.
        * Return        :   None 
        * *********************************************************************/
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // Body layout: return-check byte, resource number as 16-bit little-endian, then four
            // reserved zero bytes.
            bw.Write((byte)retCheck);
            // Both branches write the value in little-endian order on the wire, whatever the host
            // byte order.
            if (System.BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt16(resourceNumber);
            }
            else
            {
                bw.Write(resourceNumber);
            }
            bw.Write(reservedByte);
            bw.Write(reservedByte);
            bw.Write(reservedByte);
            bw.Write(reservedByte);
        }


        /*************************************************************************
        * Member: ReadBodyFromNet

        * Description:  Read the response from the embedded controller target.

        * Parameters:
                No input parameters
        * Return:   None 
        * Note: For file name, need to skip 1 more then file name length.  This is because
                it has terminated with NULL character.
        * *********************************************************************/
        public override void ReadBodyFromNet(BinaryReader br)
        {
            // Response fields must be read in exactly this order; each multi-byte field is
            // little-endian on the wire.
            if (System.BitConverter.IsLittleEndian)
            {
                resourceNumber = br.ReadLittleEndianUInt16();
            }
            else
            {
                resourceNumber = br.ReadUInt16();
            }

            reservedByte = br.ReadByte();
            reservedByte = br.ReadByte();
            reservedByte = br.ReadByte();
            reservedByte = br.ReadByte();

            if (System.BitConverter.IsLittleEndian)
            {
                resourceRdcc = br.ReadLittleEndianUInt32();
            }
            else
            {
                resourceRdcc = br.ReadUInt32();
            }

            if (System.BitConverter.IsLittleEndian)
            {
                resourceCrc = br.ReadLittleEndianUInt32();
            }
            else
            {
                resourceCrc = br.ReadUInt32();
            }

            if (System.BitConverter.IsLittleEndian)
            {
                moduleCrc = br.ReadLittleEndianUInt32();
            }
            else
            {
                moduleCrc = br.ReadUInt32();
            }

            if (System.BitConverter.IsLittleEndian)
            {
                moduleSize = br.ReadLittleEndianUInt32();
            }
            else
            {
                moduleSize = br.ReadUInt32();
            }

            if (System.BitConverter.IsLittleEndian)
            {
                compileDate = br.ReadLittleEndianUInt32();
            }
            else
            {
                compileDate = br.ReadUInt32();
            }

            if (System.BitConverter.IsLittleEndian)
            {
                compileVersion = br.ReadLittleEndianUInt32();
            }
            else
            {
                compileVersion = br.ReadUInt32();
            }


            if (System.BitConverter.IsLittleEndian)
            {
                userVersion = br.ReadLittleEndianUInt32();
            }
            else
            {
                userVersion = br.ReadUInt32();
            }

            isModified = br.ReadBoolean();
            codeType = br.ReadByte();
            // Read as signed, so a mode byte of 0xFF becomes -1 in IsaResourceMode.
            resourceMode = (IsaResourceMode)br.ReadSByte();
            resNameLength = br.ReadByte();

            // resNameLength is one byte, so the name is at most 255 characters; zero gives an
            // empty name.
            char[] nameReceived = new char[resNameLength];
            nameReceived = br.ReadChars(nameReceived.Length);
            // The name is followed by a NUL terminator that is not counted in resNameLength.
            br.ReadByte(); // Skip a byte
            string newFileName = new string(nameReceived);
            resourceName = newFileName;



            // from version 11, it was added Extended flag. So it is possible they are using with old firmware.
            // So need to test it availability.

            long remainLength = br.BaseStream.Length - br.BaseStream.Position;

            // Older firmware ends the response after the name; extended flags are only read when
            // at least 4 bytes remain, otherwise extendedFlags and targetStartTime keep their
            // previous values.
            if (remainLength >= 4)
            {
                if (System.BitConverter.IsLittleEndian)
                {
                    extendedFlags = br.ReadLittleEndianUInt32();
                }
                else
                {
                    extendedFlags = br.ReadUInt32();
                }

                // Extended Flags
                if ((extendedFlags & TARGET_START_TIME_AVAILABLE) != 0)
                {
                    // The 8-byte start time is only present when bit 0 of the extended flags is
                    // set, so reading it unconditionally would consume the trailing byte and more.
                    if (System.BitConverter.IsLittleEndian)
                    {
                        targetStartTime = br.ReadLittleEndianUInt64();
                    }
                    else
                    {
                        targetStartTime = br.ReadUInt64();
                    }
                }
                
                // One trailing byte is consumed after the extended fields; this read fails if
                // firmware sends exactly 4 remaining bytes with the start-time bit clear.
                reservedByte = br.ReadByte();
            }
        }
    }
}
