/*
 * Reply codes for a Psw set request: 0x00 for success and 0x01 for mismatch.
 */
namespace ixmeRex.IXMS
{
    public enum IXMSPswSetResponses
    {
        PSW_SET_RESPONSE_SUCCESS = 0x00,
        PSW_SET_RESPONSE_MISMATCH = 0x01
    }
}
