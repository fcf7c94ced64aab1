/*
 * Byte codes for user units: mm 0, cm 1, inches 2, revs 3.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    public enum UserUnitMode : byte
    {
        Unitmm = 0,
        Unitcm = 1,
        Unitinches = 2,
        Unitrevs = 3
    }
}
