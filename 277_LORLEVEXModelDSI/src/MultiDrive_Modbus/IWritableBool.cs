namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
    using Utilities;

    using Core;
    using Parameters;

    /// <summary>
    /// Bool view of a byte parameter. It is true when the raw value equals TrueValue.
    /// </summary>
    public interface IWritableBool : IWritableData<bool>, ITrendData
    {
        IDsiModuleData Manager { get; }

        IDsiParameterItem Parameter { get; }

        // The raw parameter value that stands for true, since these
        // values signal bits within a given byte parameter.
        int TrueValue { get; }
    }
}
