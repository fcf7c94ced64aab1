using System;
using System.IO;

namespace ZalveLia.OPC.DA
{
    /*************************************************************************
        * class        :   RsiResourceRestore
        * Function     :   This class encapsulates all the information that is needed to
                            restore (load) a resource test. The action begins
                            with a call to SendResourceRestore.

        * Inherits     :   RsiMessageProc
        * **********************************************************************/
    internal class RsiResourceRestore : RsiMessageProc
    {

        /***************** Class Constants *************/
        private const byte ISA_RQ_CTL_RESRESTORE = 27;


        public RsiResourceRestore()
        {
            requestCode = ISA_RQ_CTL_RESRESTORE;
            // Empty request body; the size covers only the header and what the base class adds.
            requestSize = 21;       // fixed legth for now
        }


        /*************************************************************************
        * Member        :   SendResourceRestore

        * Description   :   Send Resource Restore Request to the embedded controller target.
                            Once the request has been sent, the response 
                            only requires to read back the contents. 

        * Parameters    :   None
        * Return        :   true : success 
                             false (returns an exception)
        * *********************************************************************/
        public bool SendResourceRestore(Stream theNetStream, BinaryReader br, ushort destResNumber, ushort rsiChannel)
        {
            // The response body is empty, so success depends only on what SendMessage reports.
            try
            {
                bool success = true;

                success = SendMessage(theNetStream, br, destResNumber, rsiChannel);

                return success;
            }
            catch (System.IO.IOException ex)
            {
                rsiStatus = RsiError.Rsi_Err_TimeOut;

                Form1.OPCLog.Error("SendResourceRestore : Timeout ", ex);
                throw;
            }
            catch (System.Exception e)
            {
                rsiStatus = RsiError.Rsi_Err_SystemException;

                Form1.OPCLog.Error("SendResourceRestore : Exception ", e);
                throw;
            }
            finally
            {
                // Dispose runs after every attempt, success or failure.
                Dispose();
            }
        }



        /*************************************************************************
        * Member        :   BuildBodyForNet

        * Description   :   Build body to send to the in ZalveLia Plc OPC SERVER.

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
