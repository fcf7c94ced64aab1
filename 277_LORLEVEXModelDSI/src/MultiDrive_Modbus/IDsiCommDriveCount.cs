/*
 * A writable, trendable drive count backed by one DSI parameter and owned by the host Modbus
 * class.
 */
namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
    using Core;
    using Parameters;

    public interface IDsiCommDriveCount : IWritableData<DriveCount>, ITrendData
    {
        IDsiHostModbusClass Manager { get; }

        IDsiParameterItem Parameter { get; }
    }
}
