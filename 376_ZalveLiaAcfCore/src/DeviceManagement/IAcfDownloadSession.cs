using System;
using System.ComponentModel;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// A download of a resource to its device.
    /// </summary>
    public interface IAcfDownloadSession : IAcfSession
    {
        event EventHandler<ProgressChangedEventArgs> DownloadProgressChanged;
        event AsyncCompletedEventHandler DownloadCompleted;
        AcfDownloadStatus DownloadStatus { get; }
        void CancelDownload();
        void CommitDownload();
        void RollbackDownload();
    }
}
