/*
 * Result codes for a file transfer: -1 is unknown, 0 is success, and 1 to 13 each name one
 * failure. By name, the failures fall into destination, source file, upload start, partial
 * transfer and write errors.
 */
namespace ixmeRex.IXMS
{
    public enum FileTxfrRetCodes
    {
        FL_TXFR_RET_UNKNOWN = -1,
        FL_TXFR_RET_SUCCESS = 0,
        FL_TXFR_RET_DstFldrNotExist = 1,
        FL_TXFR_RET_DstFlFailCreate = 2,
        FL_TXFR_RET_SrcFlFailInitiate = 3,
        FL_TXFR_RET_SrcFlFailPptAcq = 4,
        FL_TXFR_RET_SrcFlFailSizeMismatch = 5,
        FL_TXFR_RET_SrcFlFailSize = 6,
        FL_TXFR_RET_UploadInitFail = 7,
        FL_TXFR_RET_TxfrFailPartComms = 8,
        FL_TXFR_RET_TxfrFailPartTooLittle = 9,
        FL_TXFR_RET_TxfrFailPartAbort = 10,
        FL_TXFR_RET_TxfrFailPartSynch = 11,
        FL_TXFR_RET_SrcFlFailAcqChecksum = 12,
        FL_TXFR_RET_DstFlFailWrite = 13
    }
}
