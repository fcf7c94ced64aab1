/*
 * Upload session provider that adds nothing to the inherited AcfUploadSessionProvider.
 */
using ZalveLia.Acf.DeviceManagement;

namespace ZalveLia.ObviFen.DeviceManagement
{
    public class Isa5UploadSessionProvider : AcfUploadSessionProvider
    {
    }
}
