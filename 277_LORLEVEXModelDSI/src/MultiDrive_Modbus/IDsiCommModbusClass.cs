/*
 * Module data for a comm port taking part in MultiDrive over Modbus. It links to the host Modbus
 * class and reports which kind of master drives the link and on which port. It supplies separate
 * download and upload adapters for the required MultiDrive values and for the drive addresses,
 * plus a live-cache adapter for the addresses.
 */
namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
    using System;
    using System.Runtime.InteropServices;

    using Core;
    using StdDrive;

    [Guid("9752259A-3DDD-4DDC-BE1F-B7E5F9EFB559")]
    public interface IDsiCommModbusClass
        : IDsiModuleData, IStdDriveModuleData
    {
        IDsiHostModbusClass ModbusMaster { get; }

        MultiDriveMaster MasterType { get; }

        /// <summary>
        /// Loads the values the required adapters work with.
        /// </summary>
        void LoadRequiredMultidriveValues();

        int ModbusMasterPort { get; }

        ICommModbusDownloadAdapter ModbusRequiredDownloadAdapter { get; }

        ICommModbusUploadAdapter ModbusRequiredUploadAdapter { get; }

        ICommModbusDownloadAdapter ModbusAddressDownloadAdapter { get; }

        ICommModbusUploadAdapter ModbusAddressUploadAdapter { get; }

        ILiveCacheAdapter ModbusAddressLiveAdapter { get; }
    }
}
