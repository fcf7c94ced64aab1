using ZalveLia.Acf.Fieldbus.Monitor;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// Starts uploads from devices.
    /// </summary>
    public interface IAcfUploadSessionProvider : IAcfOnlineSession
    {
        IAcfUploadSession StartUpload(IAcfDeviceManagementLibrary receiverLibrary);
    }
}
