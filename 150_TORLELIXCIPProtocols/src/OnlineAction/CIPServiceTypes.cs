using TORLELIX.ModelInterface.Common;

namespace TORLELIX.CIPProtocols.OnlineAction
{
    /// <summary>
    /// CIP file object services of the file upload and download actions; the values are those of
    /// CIPStandard.
    /// </summary>
    public enum CIPServiceType : byte
    {
        InitiateUpload = CIPStandard.CIPSVC_INITIATEUPLOAD,
        InitiateDownload = CIPStandard.CIPSVC_INITIATEDOWNLOAD,
        UploadTransfer = CIPStandard.CIPSVC_UPLOADTRANSFER,
        DownloadTransfer = CIPStandard.CIPSVC_DOWNLOADTRANSFER,
    }

    /// <summary>
    /// Attribute services of the object download action; the values are those of CIPStandard.
    /// </summary>
    public enum CIPDownServiceType : byte
    {
        SetAttribAll = CIPStandard.CIPSVC_SETATTRALL_REQ,
        Apply = CIPStandard.CIPSVC_APPLY_REQ,
        SetAttribSingle = CIPStandard.CIPSVC_SETATTRIBUTE_REQ,
    }

    /// <summary>
    /// Packet type byte of a file transfer packet; Only is a single packet that is both first
    /// and last. The values are those of CIPStandard.
    /// </summary>
    public enum TransferPacketType : byte
    {
        First = CIPStandard.TRANSFER_TYPE_FIRST_PACKET,
        Middle = CIPStandard.TRANSFER_TYPE_MIDDLE_PACKET,
        Last = CIPStandard.TRANSFER_TYPE_LAST_PACKET,
        Abort = CIPStandard.TRANSFER_TYPE_ABORT,
        Only = CIPStandard.TRANSFER_TYPE_FIRST_AND_LASTPACKET,
    }

    /// <summary>
    /// Status codes that a pipe transfer returns in place of a CIP general status: the Linx
    /// driver error codes of CIPStandard.
    /// </summary>
    public enum PipeErrorCode
    {
        NoError = CIPStandard.CIPERR_SUCCESS,
        TimeOut = CIPStandard.LINXERR_TIMEOUT,
        CipConnectionLost = CIPStandard.LINXERR_CONN_LOST,
    }
}
