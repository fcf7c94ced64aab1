using JALROTIX.CommonLibrary.Designtime.Events;
using PVcBridgePackage.Interfaces;

namespace JALROTIX.PVcBridgePackage.Interfaces.PVcRecipeManager
{
    /// <summary>
    /// The Recipe Manager Interface.
    /// </summary>
    public interface IPVcRecipeManager
    {
    }
}
