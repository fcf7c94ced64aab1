using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
    /*************************************************************************
     * class        :   RsiResourceGetPouInfo
     * Function     :   This class encapsulates all the information that is needed to
                        get information about an ZalveLia POU of a resource.  The action begins
                        with a call to SendResourceGetPouInfo.  The information obtained by the
                        request is stored in member data.  The other public methods are
                        access methods to the member data (GET ONLY).

     * Inherits     :   RsiMessageProc
     * **********************************************************************/
    internal class RsiResourceGetPouInfo : RsiMessageProc
    {
        /***************** Class Constants *************/
        private const byte ISA_RQ_RESPOU_INFOGET = 113;
        /// <summary>
        /// Same code type values as RsiResourceGetInfo; codeType defaults to the TIC value.
        /// </summary>
        public const byte ISA_RESCODETYPE_TIC = 1;
        public const byte ISA_RESCODETYPE_SCC = 2;

        /***************** Class data ******************/
        private byte reservedByte;
        private ushort resourceNumber;
        private UInt32 pouNumber;
        private byte resNameLength;
        private uint resourceRdcc;
        private uint resourceCrc;
        private uint moduleCrc;
        private UInt32 moduleSize;
        private UInt32 compileDate;
        private UInt32 compileVersion;
        private UInt32 userVersion;
        private bool isModified;
        private byte codeType;
        private IsaResourceMode resourceMode;
        private string resourceName;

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
        #endregion

        public RsiResourceGetPouInfo()
        {
            requestCode = ISA_RQ_RESPOU_INFOGET;
            // Header plus body: 16 header bytes and 12 body bytes, while BuildBodyForNet writes 7
            // (check byte, 16-bit resource, 32-bit POU number).
            requestSize = 28;       // fixed legth for now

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

        /*************************************************************************
         * Member       :   SendResourceGetPouInfo

         * Description  :   Send Resource GetPouInfo Request to the ZalveLia Opc Da CONTROLLER.
                            Once the request has been sent, the response 
                            only requires to read back the contents. 

         * Parameters   :
            theNetStream    [IN]: Network stream.
            br              [IN]: Network stream reader.
            destResNumber   [IN]: Destination resource number.
            thePouNumber    [IN]: Pou Number.
            rsiChannel      [IN]: rsiChannel value to be used.

         * Return       :   true : success 
                            false (returns an exception)
         * *********************************************************************/
        public bool SendResourceGetPouInfo(Stream theNetStream, BinaryReader br, 
                    ushort destResNumber, UInt32 thePouNumber, ushort rsiChannel)
        {
            try
            {
                bool success = true;

                // Results are cleared first so a failed exchange leaves defaults, not stale values
                // from a previous query.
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

                // Here the resource number in the body is the destination resource itself, unlike
                // RsiResourceGetInfo, which takes it separately.
                resourceNumber = destResNumber;
                pouNumber = thePouNumber;

                success = SendMessage(theNetStream, br, destResNumber, rsiChannel);

                return success;
            }
            catch (System.IO.IOException ex)
            {
                rsiStatus = RsiError.Rsi_Err_TimeOut;

                Form1.OPCLog.Error("SendResourceGetPouInfo : Timeout ", ex);
                throw;
            }
            catch (System.Exception e)
            {
                rsiStatus = RsiError.Rsi_Err_SystemException;

                Form1.OPCLog.Error("SendResourceGetPouInfo : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();
            }
        }



        /*************************************************************************
        * Member        :   BuildBodyForNet

        * Description   :   Build body to send to the ZalveLia Opc Da CONTROLLER.

        * Parameters    : bw [IN]: Buf to send.
        * Return        :   None 
        * *********************************************************************/
        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // Body layout: return-check byte, resource number (16-bit LE), POU number (32-bit LE);
            // no reserved bytes, unlike the resource info request.
            bw.Write((byte)retCheck);
            if (System.BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt16(resourceNumber);
            }
            else
            {
                bw.Write(resourceNumber);
            }

            if (System.BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(pouNumber);
            }
            else
            {
                bw.Write(pouNumber);
            }
        }


        /*************************************************************************
        * Member: ReadBodyFromNet

        * Description:  Read the response from the ZalveLia Opc Da CONTROLLER.

        * Parameters:
            No input parameters
        * Return:   None 
        * Note: For file name, need to skip 1 more then file name length.  This is because
                it has terminated with NULL character.
        * *********************************************************************/
        public override void ReadBodyFromNet(BinaryReader br)
        {
            // Response layout matches RsiResourceGetInfo up to the name, but has no extended-flags
            // section.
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
            // Signed read, so 0xFF maps to -1 in IsaResourceMode.
            resourceMode = (IsaResourceMode)br.ReadSByte();
            resNameLength = br.ReadByte();

            char[] nameReceived = new char[resNameLength];
            nameReceived = br.ReadChars(nameReceived.Length);
            // Skips the NUL terminator that follows the name and is not counted in its length.
            br.ReadByte(); // Skip a byte
            string newFileName = new string(nameReceived);
            resourceName = newFileName;

        }
    }
}
