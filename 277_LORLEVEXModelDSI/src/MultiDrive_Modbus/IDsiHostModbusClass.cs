/*
 * Host-side MultiDrive Modbus data: the drive count, a PF520 MultiDrive flag, and one writable
 * byte per drive address.
 */
namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
    using System;
    using System.Runtime.InteropServices;
    using System.Collections.ObjectModel;

    using Core;
    using StdDrive;

    [Guid("CF4C8293-F77B-4E56-8755-B67E15E56F46")]
    public interface IDsiHostModbusClass
        : IDsiModuleData, IStdDriveModuleData
    {
        IDsiCommDriveCount DriveCount { get; }

        IWritableBool Pf520Multidrive { get; }

        /// <summary>
        /// The collection is read-only, but each address in it is a writable value with its own
        /// parameter.
        /// </summary>
        ReadOnlyCollection<IWritableByte> DriveAddresses { get; }
    }
}
