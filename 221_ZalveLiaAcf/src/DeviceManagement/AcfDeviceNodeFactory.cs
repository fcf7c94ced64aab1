using ZalveLia.Acf.Control.Network;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    ///  Provides a basic implementation of the <see cref="IAcfDeviceNodeFactory"/> interface, 
    ///  whose member should be overridden in derived class to perform specialized actions appropriate
    ///  to the system for which the derived class is intended.
    /// </summary>
    public partial class AcfDeviceNodeFactory : AcfElement, IAcfDeviceNodeFactory
    {
    }
}
