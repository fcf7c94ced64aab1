namespace TorvaZa.ConnectedComponentsWorkbench.ConnectedControllerConfigComms
{
    using DeviceConfigurationServiceInterface;

    /// <summary>
    /// The CIP file-object service codes and transfer packet types that the connection wrappers
    /// send and compare; the values are those of CIPStandard.
    /// </summary>
    public static class CIPServices
    {
        public enum File : byte
        {
            InitiateUpload = CIPStandard.CIPSVC_INITIATEUPLOAD,
            InitiateDownload = CIPStandard.CIPSVC_INITIATEDOWNLOAD,
            UploadTransfer = CIPStandard.CIPSVC_UPLOADTRANSFER,
            DownloadTransfer = CIPStandard.CIPSVC_DOWNLOADTRANSFER,
        }

        public enum TransferPacketType : byte
        {
            FIRST = CIPStandard.TRANSFER_TYPE_FIRST_PACKET,
            MIDDLE = CIPStandard.TRANSFER_TYPE_MIDDLE_PACKET,
            LAST = CIPStandard.TRANSFER_TYPE_LAST_PACKET,
            ABORT = CIPStandard.TRANSFER_TYPE_ABORT,
            FIRST_AND_LAST = CIPStandard.TRANSFER_TYPE_FIRST_AND_LASTPACKET,
        }
    }
}
