namespace NORSAREX.Device.Interfaces.Comm
{
    /// <summary>
    /// The CIP service codes that the online actions send (values of CIPStandardConst).
    /// </summary>
    public enum ServiceCode : byte
    {
        GetAttributesAll = CIPStandardConst.CIPSvcGetAttrAllReq,
        GetAttributeSingle = CIPStandardConst.CIPSvcGetAttributeReq,
        InitiateUpload = CIPStandardConst.CIPSvcInitiateUpload,
        InitiateDownload = CIPStandardConst.CIPSvcInitiateDownload,
        UploadTransfer = CIPStandardConst.CIPSvcUploadTransfer,
        DownloadTransfer = CIPStandardConst.CIPSvcDownloadTransfer,
    }
}
