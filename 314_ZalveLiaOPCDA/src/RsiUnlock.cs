using System;
using System.Net.Sockets;
using System.IO;

namespace ZalveLia.OPC.DA
{
    //=============================================================================
    // Class: RsiUnlock
    //
    // Description: This class implements the class for unlocking block contains between 
    //				VA amd VA+theSize.
    //==============================================================================

    internal class RsiUnlock : RsiMessageProc
    {
        /***************** Class Constants *************/
        private const byte ISA_RQ_IO_UNLOCK_ENH = 63;

        /***************** Class Data ******************/
        byte reservedByte;
        /// <summary>
        /// The start address and byte count are kept in fields because BuildBodyForNet reads them
        /// during SendMessage.
        /// </summary>
        uint varVA;
        uint varSize;


        //=======================================================================
        // Method: RsiUnlock
        // 
        // Description: Constructor
        //=======================================================================
        public RsiUnlock()
        {
            requestCode = ISA_RQ_IO_UNLOCK_ENH;
            // 16 header bytes plus 9 body bytes (reserved, VA, size) is 25, while 30 is declared.
            requestSize = 30;       // fixed legth for now

            reservedByte = 0;
        }


        //=======================================================================
        // Method: SendIoUnlockEnh
        // 
        // Description: 
        // For unlocking block contains between VA and VA+theSize.
        // 
        // Parameters: theVA [IN]  : Address(start virtual address)
        //             theSize  [IN]: number of bytes to unlock
        // returns: true means it was succeeded.
        //=======================================================================
        public bool SendIoUnlockEnh(Stream theNetStream, BinaryReader br, uint theVA, uint theSize, 
                                    ushort destResNumber, ushort rsiChannel)
        {
            try
            {
                bool success = true;

                // No range check: theVA + theSize may exceed 32 bits, and zero size is sent as is.
                varVA = theVA;
                varSize = theSize;

                success = SendMessage(theNetStream, br, destResNumber, rsiChannel);

                return success;
            }
            catch (System.IO.IOException ex)
            {
                rsiStatus = RsiError.Rsi_Err_TimeOut;

                Form1.OPCLog.Error("SendIoUnlockEnh : Timeout ", ex);
                throw;
            }
            catch (System.Exception e)
            {
                rsiStatus = RsiError.Rsi_Err_SystemException;

                Form1.OPCLog.Error("SendIoUnlockEnh : Exception ", e);
                throw;
            }
            finally
            {
                // Dispose runs after success or rethrow.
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
            // Body layout: reserved byte, start address (32-bit LE), byte count (32-bit LE).
            bw.Write(reservedByte);
            if (System.BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(varVA);
            }
            else
            {
                bw.Write(varVA);
            }

            if (System.BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt32(varSize);
            }
            else
            {
                bw.Write(varSize);
            }
        }


        //=======================================================================
        // Method: ReadBodyFromNet">Read message sent from target.
        // 
        // Description: 
        //=======================================================================
        public override void ReadBodyFromNet(BinaryReader br)
        {
        }


    }
}
