/*
 * Returns the controller's Micro800 catalog data through a single method.
 */
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;

namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration
{
    public interface IMicro800DataProvider
    {
        IMicro800Data GetControllerData();
    }
}
