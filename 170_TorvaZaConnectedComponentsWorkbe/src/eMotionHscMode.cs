/*
 * Four int-valued modes, from Identification at 0 to HighSpeedIO at 3.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    public enum eMotionHscMode
    {
        Identification = 0,
        FBMotion = 1,
        HSCCounting = 2,
        HighSpeedIO = 3
    }
}
