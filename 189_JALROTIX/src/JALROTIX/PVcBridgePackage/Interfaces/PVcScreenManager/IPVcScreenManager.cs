using JALROTIX.CommonLibrary.Designtime.Events;
using PVcBridgePackage.Interfaces;

namespace JALROTIX.PVcBridgePackage.Interfaces.PVcScreenManager
{
    /// <summary>
    /// The Screen Manager Interface provides methods and events for editing the 
    /// screens within a Visual Controller application.
    /// </summary>
    public interface IPVcScreenManager
    {
    }
}
