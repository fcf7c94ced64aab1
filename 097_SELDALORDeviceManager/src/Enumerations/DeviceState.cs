/*
 * Two-value enum marking a device as offline or online.
 */
namespace SELDALOR.DeviceManager.Enumerations
{
    public enum DeviceState
    {
        Offline,
        Online
    }

}
