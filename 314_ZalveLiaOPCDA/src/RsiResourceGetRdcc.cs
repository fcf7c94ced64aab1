using System;
using System.IO;


namespace ZalveLia.OPC.DA
{
    //=============================================================================
    // Class: RsiResourceGetRdcc
    // 
    // Description: This class implements the class for getting Rdcc from the 
    //                embedded controller. The instance has been set data, then
    //				  invoke to read data method.
    //	Base class:
    //=============================================================================
    internal class RsiResourceGetRdcc : RsiMessageProc
    {
        /***************** Class Constants *************/
        private const byte ISA_RQ_TGT_RDCCGET = 119; // Get RDCC

        /***************** Class Data ******************/
        private byte reservedByte;
        /// <summary>
        /// Zero until a response is read; reset to zero at the start of each send.
        /// </summary>
        private UInt32 resourceRdcc;

        #region Properties

        public UInt32 ResourceRdcc
        {
            get { return resourceRdcc; }
        }

        #endregion


        //=======================================================================
        // Method: RsiResourceGetRdcc
        // 
        // Description: Constructor
        //=======================================================================
        public RsiResourceGetRdcc()
        {
            requestCode = ISA_RQ_TGT_RDCCGET;
            // 16-byte header plus a body of one reserved byte, which is 17, while 22 is declared.
            requestSize = 22;       // fixed legth for now

            reservedByte = 0;
            resourceRdcc = 0;
        }


        //=======================================================================
        // Method: SendResourceGetRdcc
        // 
        // Description: Send request to the rauser for reading Rdcc.
        // returns: true means it was succeeded.
        //=======================================================================

        public bool SendResourceGetRdcc(Stream theNetStream, BinaryReader br, ushort destResNumber, ushort rsiChannel)
        {
            try
            {
                bool success = true;

                // Cleared so a failed exchange does not report a previous RDCC.
                resourceRdcc = 0;

                success = SendMessage(theNetStream, br, destResNumber, rsiChannel);

                return success;
            }
            catch (System.IO.IOException ex)
            {
                rsiStatus = RsiError.Rsi_Err_TimeOut;

                Form1.OPCLog.Error("SendResourceGetRdcc : Timeout ", ex);
                throw;
            }
            catch (System.Exception e)
            {
                rsiStatus = RsiError.Rsi_Err_SystemException;

                Form1.OPCLog.Error("SendResourceGetRdcc : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();
            }
        }



        //=======================================================================
        // Method: BuildBodyForNet
        // 
        // Description: Creates request sending message. 
        //=======================================================================

        public override void BuildBodyForNet(BinaryWriter bw)
        {
            // The request body is only a single reserved zero byte.
            bw.Write(reservedByte);
        }


        //=======================================================================
        // Method: ReadBodyFromNet">Read message sent from target.
        // 
        // Description: 
        //=======================================================================
        public override void ReadBodyFromNet(BinaryReader br)
        {
            // RDCC is a 32-bit value sent little-endian; the branches differ only in how the host
            // reads it.
            if (System.BitConverter.IsLittleEndian)
            {
                resourceRdcc = br.ReadLittleEndianUInt32();
            }
            else
            {
                resourceRdcc = br.ReadUInt32();
            }
 
        }


    }
}
