using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Network;

namespace ZalveLia.Acf.Control.Imperative
{
    /// <summary>
    /// A call of a POU that runs on another resource or device.
    /// </summary>
    public interface IAcfDistributedPouCall : IAcfPouCall
    {
        string ResourceName { get; set; }
        IAcfResource Resource { get; }
        string DeviceName { get; set; }
        IAcfDeviceNode Device { get; }
    }
}
