/*
 * Disposable contract giving a ushort CRC for byte data and a uint CRC for each controller type.
 */
using System;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    public interface ICRCModules: IDisposable
    {
        ushort GLRunningCrcGenerate(Byte[] data, ushort crcDataLength);
        UInt32 GetResourceCRC(string ControllerType);
    }
}
