/*
 * A writable, trendable byte value tied to one DSI parameter and its owning module.
 */
namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
    using Core;
    using Parameters;

    public interface IWritableByte : IWritableData<byte>, ITrendData
    {
        IDsiModuleData Manager { get; }

        IDsiParameterItem Parameter { get; }
    }
}
