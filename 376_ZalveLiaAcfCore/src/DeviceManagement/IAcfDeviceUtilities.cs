using ZalveLia.Acf;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// A session provider's helpers for the devices of a library.
    /// </summary>
    public interface IAcfDeviceUtilities : IAcfPart
    {

    }
}
