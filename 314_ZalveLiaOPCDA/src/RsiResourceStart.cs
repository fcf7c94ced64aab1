using System;
using System.IO;

namespace ZalveLia.OPC.DA
{
     /*************************************************************************
     * class        :   RsiResourceStart
     * Function     :   This class encapsulates all the information that is needed to
                        start the Plc Executive.  The action begins
                        with a call to SendResourceStart.

     * Inherits     :   RsiMessageProc
     * **********************************************************************/
    internal class RsiResourceStart : RsiMessageProc
    {
        /***************** Class Constants *************/
        private const byte ISA_RQ_CTL_RESSTART = 24;
       

        public RsiResourceStart()
        {
            requestCode = ISA_RQ_CTL_RESSTART;
            // Empty body; start is addressed only by destResNumber.
            requestSize = 21;       // fixed legth for now
        }


        /*************************************************************************
        * Member        :   SendResourceStart

        * Description   :   Send Resource Start Request to the target.
                            Once the request has been sent, the response 
                            only requires to read back the contents. 

        * Parameters    :   None
        * Return        :   true : success 
                             false (returns an exception)
        * *********************************************************************/
        public bool SendResourceStart(Stream theNetStream, BinaryReader br, ushort destResNumber, ushort rsiChannel)
        {
            try
            {
                bool success = true;

                // No response data is parsed, so true only means the exchange completed.
                success = SendMessage(theNetStream, br, destResNumber, rsiChannel);

                return success;
            }
            catch (System.IO.IOException ex)
            {
                rsiStatus = RsiError.Rsi_Err_TimeOut;

                Form1.OPCLog.Error("SendResourceStart : Timeout ", ex);
                throw;
            }
            catch (System.Exception e)
            {
                rsiStatus = RsiError.Rsi_Err_SystemException;

                Form1.OPCLog.Error("SendResourceStart : Exception ", e);
                throw;
            }
            finally
            {
                // Dispose after every attempt; rethrown exceptions still pass through it.
                Dispose();
            }
        }



        /*************************************************************************
        * Member        :   BuildBodyForNet

        * Description   :   Build body to send to the ZalveLia PLC OPC SERVER.

        * Parameters    : None
        * Return        :   None 
        * *********************************************************************/
        public override void BuildBodyForNet(BinaryWriter bw)
        {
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
