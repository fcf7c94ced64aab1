/*
 * Sends each request through a Client created and disposed per call, then converts the finished
 * transaction into a CipResponse, with Status taken from GeneralStatus and the reply bytes taken
 * from the transaction's Data.
 */
using System;
using System.Collections.Generic;
using SELDALOR.PipeBase;
using SELDALOR.PipeClient;

namespace TELVEVIO.Protocol.CIP
{
  

    public class PipeTransportDriver : ICipTransport
    {
        public CipResponse SendMessage(uint service, uint classCode, uint instance, uint attribute, byte[] data)
        {
            using (Client pipeClient = new Client())
            {
                PipeTransaction ptrans = new CIPMessageTransaction(classCode, instance, attribute, (byte)service, data);
                bool result = pipeClient.SendMessage(ref ptrans);
                CipResponse rs = new CipResponse() { Status = (int)ptrans.GeneralStatus };
                CIPMessageTransaction clist = ptrans as CIPMessageTransaction;
                // Error details are copied only when the send failed and an error object exists;
                // otherwise ErrorCode and AdditionalStatus stay 0.
                if (!result && ptrans.ErrorObject != null)
                {
                    rs.ErrorCode = (long)ptrans.ErrorObject.ErrorCode;
                    rs.AdditionalStatus = (UInt32)MakeUint(ptrans.AdditionalStatus);
                }
                if (clist != null && clist.Data != null)
                {
                    byte[] b = clist.Data.ToArray();
                    rs.ResponseData = b;
                }
                return rs;
            }
        }

        /// <summary>
        /// Combines a two-element list as data[1] &lt;&lt; 8 | data[0], so [0x05, 0x80] gives
        /// 0x8005, the value FileManager checks; a list of any other length gives 0.
        /// </summary>
        private static UInt32 MakeUint(List<UInt32> data)
        {
            if (data.Count != 2)
            {
                return 0;
            }
            UInt32 rs = (data[1] << 8) | (UInt32)data[0];

            return rs;
        }
    }
}
