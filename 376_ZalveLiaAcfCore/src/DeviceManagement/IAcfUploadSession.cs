using System;
using System.ComponentModel;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// An upload of a device's project into a library.
    /// </summary>
    public interface IAcfUploadSession : IAcfSession
    {
        event EventHandler<System.Net.UploadProgressChangedEventArgs> UploadProgressChanged;
        event AsyncCompletedEventHandler UploadCompleted;
        void CancelUpload();
    }
}
