using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.Acf;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// The AcfUploadSessionProvider implements an upload session provider element.
    /// </summary>
    public partial class AcfUploadSessionProvider : AcfOnlineSession, IAcfUploadSessionProvider
    {
        /// <summary>
        /// Starts an upload session on a deployment.
        /// </summary>
        /// <param name="receiverLibrary">The receiver logical library.</param>
        /// <returns>The upload session.</returns>
        public IAcfUploadSession StartUpload(IAcfDeviceManagementLibrary receiverLibrary)
        {
            // The library is handed to the core implementation without any check.
            return StartUploadCore(receiverLibrary);
        }
    }
}
