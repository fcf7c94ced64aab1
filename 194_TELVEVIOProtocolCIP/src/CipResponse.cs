/*
 * Holds one reply from ICipTransport.SendMessage: the status, error codes and raw response bytes.
 */
using System;

namespace TELVEVIO.Protocol.CIP
{
    public class CipResponse
    {
        public long ErrorCode = 0;
        public UInt32 AdditionalStatus = 0;
        public int Status { get; set; }
        public byte[] ResponseData { get; set; }
    }
}
