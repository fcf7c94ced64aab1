/*
 * Result codes for ETCP exchanges, one byte wide; Etcp_Err_OK (0) means success and every other
 * value names a failure.
 */
namespace ZalveLia.OPC.DA
{
    public enum EtcpError : byte
    {
        Etcp_Err_OK = 0,
        Etcp_Err_TimeOut = 1,
        Etcp_Err_RxBadAnswerSize = 2,
        Etcp_Err_RxBadVarCount = 3,
        Etcp_Err_RxBadAnswerCode = 4,
        Etcp_Err_RxBadIxlAnswerCode = 5,
        Etcp_Err_RxBadRetCheck = 6,
        Etcp_Err_RxGenericError = 7,
        Etcp_Err_SystemException = 8,
        Etcp_Err_BadParameter = 9
    }
}
