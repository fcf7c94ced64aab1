using System;
using System.IO;

namespace ZalveLia.OPC.DA
{
    /*************************************************************************
     * class        :   RsiResourceGetState
     * Function     :   This class encapsulates all the information that is needed to
                        get information about an ZalveLia resource status. The action begins
                        with a call to SendResourceGetState. The information obtained by the
                        request is stored in member data.  The other public methods are
                        access methods to the member data (GET ONLY).

     * Inherits     :   RsiMessageProc
     * **********************************************************************/
    internal class RsiResourceGetState : RsiMessageProc
    {
        /***************** Class Constants *************/
        private readonly byte ISA_RQ_CTL_KSTATEGET = 30;    // Colide with CIP code

        /***************** Class data ******************/
        private IsaResourceState resourceState;

        #region Properties
        public IsaResourceState ResourceState
        {
            get { return resourceState; }
        }
        #endregion

        public RsiResourceGetState()
        {
            requestCode = ISA_RQ_CTL_KSTATEGET;
            // 21 bytes with an empty body, so the header occupies the whole declared size.
            requestSize = 21;   // fixed legth for now
        }

        /*************************************************************************
        * Member        :   SendResourceGetState

        * Description   :   Send Resource GetState Request to the ZalveLia OPC SERVER.
                            Once the request has been sent, the response 
                            only requires to read back the body contents. 
         * Parameters   :
            theNetStream    [IN]: Network stream.
            br              [IN]: Network stream reader.
            destResNumber   [IN]: Destination resource number.
            rsiChannel      [IN]: rsiChannel value to be used.
         * Return        :   true: success 
                             false(returns an exception)
         * *********************************************************************/
        public bool SendResourceGetState(Stream theNetStream, BinaryReader br, ushort destResNumber, ushort rsiChannel)
        {
            try
            {
                bool success = true;

                // Set to Invalid before sending, so a failed or unread response reports Invalid
                // rather than the previous state.
                resourceState = IsaResourceState.IsaResStateInvalid;

                success = SendMessage(theNetStream, br, destResNumber, rsiChannel);

                return success;
            }
            catch (System.IO.IOException ex)
            {
                rsiStatus = RsiError.Rsi_Err_TimeOut;

                Form1.OPCLog.Error("SendResourceGetState : Timeout ", ex);
                throw;
            }
            catch (System.Exception e)
            {
                rsiStatus = RsiError.Rsi_Err_SystemException;

                Form1.OPCLog.Error("SendResourceGetState : Exception ", e);
                throw;
            }
            finally
            {
                Dispose();
            }
        }



        /*************************************************************************
        * Member        :   BuildBodyForNet

        * Description   :   Build body to send to the ZalveLia OPC SERVER.

        * Parameters    : bw [IN]: Buf to send.
        * Return        :   None 
        * *********************************************************************/
        public override void BuildBodyForNet(BinaryWriter bw)
        {
        }


        /*************************************************************************
        * Member        :   ReadBodyFromNet

        * Description   :   Read the response from the ZalveLia OPC SERVER.

        * Parameters    :   No input parameters
        * Return        :   None 
        * *********************************************************************/
        public override void ReadBodyFromNet(BinaryReader br)
        {
            // The state is a single unsigned byte cast straight to IsaResourceState; values
            // outside the enum are not rejected.
            resourceState = (IsaResourceState)br.ReadByte();
        }



    }
}
