/*
 * Module data for a peripheral, giving its driver code and a category string.
 */
using System;
using LORLEVEX.Model.StdDrive;
using System.Runtime.InteropServices;
using LORLEVEX.Model.DSI.HostInfo;

namespace LORLEVEX.Model.DSI.PeriphInfo
{
    [Guid("3C32DE19-F617-4264-8364-7D1D6E0C9846")]
    public interface IDsiPeriphInfoClass : IDsiModuleData
    {
        DsiDriverCode DriverCode { get; }
        string Category { get; }
    }
}
