using System;
using System.Net.Sockets;
using System.IO;

namespace ZalveLia.OPC.DA
{
    /*************************************************************************
        * class        :   RsiTerminateResource
        * Function     :   This class encapsulates all the information that is needed to
                            terminate an ZalveLia resource.  The action begins
                            with a call to SendTerminateResource.

        * Inherits     :   RsiMessageProc
        * **********************************************************************/
    internal class RsiTerminateResource : RsiMessageProc
    {
        /***************** Class Constants *************/
        private const byte ISA_RQ_CMG_KER_TERMINATE = 81;

        /***************** Class data ******************/
        byte retCode;
        /// <summary>
        /// Set only by SendTerminateResource; it has no other initial value than the default zero.
        /// </summary>
        ushort resourceNumber;

        public RsiTerminateResource()
        {
            requestCode = ISA_RQ_CMG_KER_TERMINATE;
            // 16 header bytes plus 3 body bytes is 19, while 24 is declared.
            requestSize = 24;     // fixed legth for now

            retCode = 0;
        }


        /*************************************************************************
         * Member        :   SendTerminateResource

         * Description   :   Send Terminate Resource Request to the ZalveLia OPC SERVER.
                            Once the request has been sent, the response 
                            only requires to read back the contents. 

         * Parameters    :
            theNetStream    [IN]: Network stream.
            br              [IN]: Network stream reader.
            resNumber       [IN]: Resource number.  This value is usually set to 1 in GENERAL.
            destResNumber   [IN]: Destination resource number.
            rsiChannel      [IN]: rsiChannel value to be used.

         * Return        :   true: success 
                             false(returns an exception)
         * *********************************************************************/
        public bool SendTerminateResource(Stream theNetStream, BinaryReader br, ushort resNumber, 
                                        ushort destResNumber, ushort rsiChannel)
        {
            try
            {
                bool success = true;

                // The body carries the resource to terminate; destResNumber only routes the
                // message.
                resourceNumber = resNumber;

                success = SendMessage(theNetStream, br, destResNumber, rsiChannel);

                return success;
            }
            catch (System.IO.IOException ex)
            {
                rsiStatus = RsiError.Rsi_Err_TimeOut;

                Form1.OPCLog.Error("SendTerminateResource : Timeout ", ex);
                throw;
            }
            catch (System.Exception e)
            {
                rsiStatus = RsiError.Rsi_Err_SystemException;

                Form1.OPCLog.Error("SendTerminateResource : Exception ", e);
                throw;
            }
            finally
            {
                // Dispose runs on every path.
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
            // Body layout: retCode byte (always 0 here), then the resource number as 16-bit LE.
            bw.Write(retCode);
            if (System.BitConverter.IsLittleEndian)
            {
                bw.WriteLittleEndianUInt16(resourceNumber);
            }
            else
            {
                bw.Write(resourceNumber);
            }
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
