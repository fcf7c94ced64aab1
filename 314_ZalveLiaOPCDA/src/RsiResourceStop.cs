using System;
using System.IO;

namespace ZalveLia.OPC.DA
{
    /*************************************************************************
        * class        :   RsiResourceStop
        * Function     :   This class encapsulates all the information that is needed to
                            stop the Plc Executive.  The action begins
                            with a call to SendResourceStop.

        * Inherits     :   RsiMessageProc
        * **********************************************************************/
    internal class RsiResourceStop : RsiMessageProc
    {
        /***************** Class Constants *************/
        private const byte ISA_RQ_CTL_RESSTOP = 25;

        public RsiResourceStop()
        {
            requestCode = ISA_RQ_CTL_RESSTOP;
            // Empty body; 21 matches the other header-only requests.
            requestSize = 21;   // fixed legth for now
        }


        /*************************************************************************
        * Member        :   SendResourceStop

        * Description   :   Send Resource Stop Request to the ZalveLia OPC SERVER.
                            Once the request has been sent, the response 
                            only requires to read back the contents. 
        * Parameters    : theNetStream [IN]: Network stream.
        * Return        :   true: success 
                             false(returns an exception)
        * *********************************************************************/
        public bool SendResourceStop(Stream theNetStream, BinaryReader br, ushort destResNumber, ushort rsiChannel)
        {
            try
            {
                bool success = true;

                // No response fields are read; the result reflects only the exchange status from
                // SendMessage.
                success = SendMessage(theNetStream, br, destResNumber, rsiChannel);

                return success;
            }
            catch (System.IO.IOException ex)
            {
                rsiStatus = RsiError.Rsi_Err_TimeOut;

                Form1.OPCLog.Error("SendResourceStop : Timeout ", ex);
                throw;
            }
            catch (System.Exception e)
            {
                rsiStatus = RsiError.Rsi_Err_SystemException;

                Form1.OPCLog.Error("SendResourceStop : Exception ", e);
                throw;
            }
            finally
            {
                // The instance is disposed after each call, whether it succeeds or throws.
                Dispose();
            }
        }



        /*************************************************************************
        * Member        :   BuildBodyForNet

        * Description   :   Build body to send to the ZalveLia PLC OPC SERVER.

        * Parameters    :   None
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
