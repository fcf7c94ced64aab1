using System;
using System.IO;
using System.Net.Sockets;

namespace ZalveLia.OPC.DA
{
        /*************************************************************************
            * class        :   RsiResourceSaveCode
            * Function     :   This class encapsulates all the information that is needed to
                                save a resource.  The action begins
                                with a call to SendResourceSaveCode.

            * Inherits     :   RsiMessageProc
            * **********************************************************************/
    internal class RsiResourceSaveCode : RsiMessageProc
    {

        /***************** Class Constants *************/
        private readonly byte ISA_RQ_CTL_RESSAVE = 26;

        /****************** Class Data *****************/
        private UInt32 saveFlags;

        public RsiResourceSaveCode()
        {
            requestCode = ISA_RQ_CTL_RESSAVE;
            // Declared size is 21 plus the 4-byte saveFlags body.
            requestSize = 25;       // fixed legth for now
        }

        /*************************************************************************
        * Member        :   SendResourceSaveCode

        * Description   :   Send Resource SaveCode Request to the target.
                            Once the request has been sent, the response 
                            only requires to read back the contents. 

        * Parameters    :   None
        * Return        :   true : success 
                             false (returns an exception)
        * *********************************************************************/
        public bool SendResourceSaveCode(Stream theNetStream, BinaryReader br, ushort destResNumber,
                                            ushort rsiChannel, UInt32 theSaveFlags)
        {
            try
            {
                // saveFlags is set before the send because BuildBodyForNet reads it while
                // SendMessage runs.
                saveFlags = theSaveFlags;

                bool success = true;

                success = SendMessage(theNetStream, br, destResNumber, rsiChannel);

                return success;
            }
            catch (System.IO.IOException ex)
            {
                rsiStatus = RsiError.Rsi_Err_TimeOut;

                Form1.OPCLog.Error("SendResourceSaveCode : Timeout ", ex);
                throw;
            }
            catch (System.Exception e)
            {
                rsiStatus = RsiError.Rsi_Err_SystemException;

                Form1.OPCLog.Error("SendResourceSaveCode : Exception ", e);
                throw;
            }
            finally
            {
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
            if (System.BitConverter.IsLittleEndian)
            {
                // Flags go out as 32-bit little-endian.
                bw.WriteLittleEndianUInt32(saveFlags);
            }
            else
            {
                bw.Write(saveFlags);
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
            // The response overwrites saveFlags with the value the target echoes back; after the
            // call the field holds that reply, not the request.
            if (System.BitConverter.IsLittleEndian)
            {
                saveFlags = br.ReadLittleEndianUInt32();
            }
            else
            {
                saveFlags = br.ReadUInt32();
            }
        }



    }
}
