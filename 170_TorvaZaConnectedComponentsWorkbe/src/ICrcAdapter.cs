/*
 * Internal hooks exposing an untyped adapter object and extra bytes for CRC calculation.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    internal interface ICrcAdapter
    {
        object CrcAdapter { get; }
    }

    internal interface ICrcAdapterExtension
    {
        byte[] GetSpecialDataForCrcCalculation();
    }
}
