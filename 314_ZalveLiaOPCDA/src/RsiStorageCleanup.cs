using System;
using System.Net.Sockets;
using System.IO;

namespace ZalveLia.OPC.DA
{
    /*************************************************************************
        * class        :   RsiStorageCleanup
        * Function     :   This class encapsulates all the information that is needed to
                            clean up the storage of the target.  The action begins
                            with a call to SendStorageCleanup.

        * Inherits     :   RsiMessageProc
        * **********************************************************************/
    internal class RsiStorageCleanup : RsiMessageProc
    {
        /***************** Class Constants *************/
        private const byte ISA_RQ_CMG_CLEANUP = 90;

        /***************** Class data ******************/
        private byte reservedByte;

        public RsiStorageCleanup()
        {
            requestCode = ISA_RQ_CMG_CLEANUP;
            // Declared as 21 plus one reserved byte of body.
            requestSize = 22;     // fixed legth for now

            reservedByte = 0;
        }


        /*************************************************************************
         * Member        :   SendStorageCleanup

         * Description   :   Send Storage Cleanup Request to the in ZalveLia PLC OPC SERVER.
                            Once the request has been sent, the response 
                            only requires to read back the contents. 

         * Parameters    :   None
         * Return        :   true: success 
                             false(returns an exception)
         * *********************************************************************/
        public bool SendStorageCleanup(Stream theNetStream, BinaryReader br, ushort destResNumber, ushort rsiChannel)
        {
            try
            {
                bool success = true;

                // No response body is read; check rsiStatus or the return value for the outcome.
                success = SendMessage(theNetStream, br, destResNumber, rsiChannel);

                return success;
            }
            catch (System.IO.IOException ex)
            {
                rsiStatus = RsiError.Rsi_Err_TimeOut;

                Form1.OPCLog.Error("SendStorageCleanup : Timeout ", ex);
                throw;
            }
            catch (System.Exception e)
            {
                rsiStatus = RsiError.Rsi_Err_SystemException;

                Form1.OPCLog.Error("SendStorageCleanup : Exception ", e);
                throw;
            }
            finally
            {
                // Dispose runs even after a logged and rethrown exception.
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
            // The whole body is one reserved zero byte.
            bw.Write(reservedByte);
        }


        /*************************************************************************
        * Member        :   ReadBodyFromNet

        * Description   :   Read the response from the ZalveLia OPC SERVER.

        * Parameters    :   None
        * Return        :   None 
        * *********************************************************************/
        public override void ReadBodyFromNet(BinaryReader br)
        {
        }

    }
}
