/*
 * Slave-side MultiDrive Modbus settings: the node address as a writable byte, and the data rate,
 * format and PF520 MultiDrive flag as writable bools.
 */
namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
    using System;
    using System.Runtime.InteropServices;

    using Core;
    using StdDrive;

    [Guid("F9DD103B-55F2-402E-9270-CDC7D37592B3")]
    public interface IDsiSlaveModbusClass
        : IDsiModuleData, IStdDriveModuleData
    {
        IWritableByte CommNodeAddr { get; }

        /// <summary>
        /// Being a bool, this maps to its parameter through the TrueValue of the writable bool.
        /// </summary>
        IWritableBool CommDataRate { get; }

        IWritableBool CommFormat { get; }

        IWritableBool Pf520Multidrive { get; }
    }
}
