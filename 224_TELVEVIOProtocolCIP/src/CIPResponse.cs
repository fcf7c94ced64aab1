/*
 * Carries a transport reply; callers treat Status zero as success and then parse ResponseData.
 */
namespace TELVEVIO.Protocol.CIP
{
    public class CIPResponse
    {
        public int Status { get; set; }

        public long ErrorCode;
        public uint AdditionalStatus;
        public byte[] ResponseData { get; set; }
        

        public CIPResponse()
        {
        }
    }
}
