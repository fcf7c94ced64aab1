/*
 * Gathers the Modbus node addresses of a multi-drive setup. For download it builds write pieces
 * grouped by port, and for upload it builds a flat list to read back. Both paths draw on two
 * sources: the drive address list of the Modbus master, if there is one, and the CommNodeAddr of
 * each port whose data holds an IDsiSlaveModbusClass. The base class's PerformDownload iterates
 * the dictionary built here and writes each piece.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
    public class CommModbusAddressUploadDownloadAdapter : CommModbusDownloadAdapter, ICommModbusUploadAdapter, ICommModbusDownloadAdapter
    {
        public CommModbusAddressUploadDownloadAdapter(IDsiCommModbusClass owner) : base(owner)
        {
        }
        
        /// <summary>
        /// Keys are the port number of the manager that owns each address parameter, not the
        /// slave's own port, so master and slave addresses can share one list. includeDefaultData
        /// is not consulted: every non-null address yields a piece.
        /// </summary>
        public override IDictionary<byte, IList<DpiConfigDataPieceDownload>> GetDownloadData(bool includeDefaultData)
        {
            var modbusInfo = new Dictionary<byte, IList<DpiConfigDataPieceDownload>>();
            
            #region Get Command Modbus Master Info

            IDsiSlaveModbusClass drvModbus = null;
            // The lambdas capture drvModbus, so each Select reads the value just set by
            // TryGetValue for the same element. ToList runs the query once here, which keeps that
            // pairing intact.
            IList<IDsiSlaveModbusClass> dsiSlaveDevices = this.Manager.Node.Ports.Values.Where(m => m.Data.TryGetValue(out drvModbus)).Select(m => drvModbus).ToList();
            // A null master is skipped here, as in the upload path.
            if (Manager.ModbusMaster.IsNotNull())
            {
                foreach (var address in Manager.ModbusMaster.DriveAddresses)
                {
                    if (address.IsNull())
                    {
                        continue;
                    }
                    if (!modbusInfo.ContainsKey(address.Parameter.Manager.PortNumber))
                    {
                        modbusInfo.Add(address.Parameter.Manager.PortNumber, new List<DpiConfigDataPieceDownload>());
                    }

                    modbusInfo[address.Parameter.Manager.PortNumber]
                        .Add(CreateConfigDataPieceDownload(address.Parameter.InternalValue, address));
                }
            }

            foreach (var device in dsiSlaveDevices)
            {
                // Skipping the master port and this module's own port keeps those ports' addresses
                // out of the slave entries.
                if (device.PortNumber == Manager.ModbusMasterPort || device.PortNumber == Manager.PortNumber)
                {
                    continue; //CommModbus addresses are handled by the Master Modbus
                }

                if (!modbusInfo.ContainsKey(device.CommNodeAddr.Parameter.Manager.PortNumber))
                {
                    modbusInfo.Add(device.CommNodeAddr.Parameter.Manager.PortNumber, new List<DpiConfigDataPieceDownload>());
                }

                modbusInfo[device.CommNodeAddr.Parameter.Manager.PortNumber]
                    .Add(CreateConfigDataPieceDownload(device.CommNodeAddr.Parameter.InternalValue, device.CommNodeAddr));
            }
            #endregion
            return modbusInfo;
        }

        /// <summary>
        /// The read message for the parameter is converted to the DpiConfigId that locates the
        /// piece. The payload is the parameter's current value as bytes. The changing-data object
        /// supplies the progress line and the error header, and the error message includes its
        /// value as a string.
        /// </summary>
        public static DpiConfigDataPieceDownload CreateConfigDataPieceDownload(IDsiParameterInternalValue internalValue, IChangingData changingData)
        {
            DpiMessage message = ParametersValueDpiAdapter.GetReadMessage(internalValue);
            byte[] data = ParametersValueDpiAdapter.GetBytes(internalValue.Data.Value);

            return new DpiConfigDataPieceDownload((DpiConfigId)message, data,
                changingData.DownloadingLine(),
                changingData.ErrorWritingHeader(),
                changingData.ErrorWritingMessage(changingData.Data.String));
        }

        /// <summary>
        /// Collects the same two sources as GetDownloadData and reads them in a single ReadAllRetry
        /// call; recordType is not used. Among slave devices only the master port is skipped here,
        /// so this module's own port is read if it carries slave data.
        /// </summary>
        public void UploadPiecemeal(TaskToken token, RecordTypes recordType)
        {
            var readableData = new List<IChangingData>();
            
            #region CommModbus
            
            IDsiSlaveModbusClass drvModbus = null;
            IList<IDsiSlaveModbusClass> dsiSlaveDevices = this.Manager.Node.Ports.Values.Where(m => m.Data.TryGetValue(out drvModbus)).Select(m => drvModbus).ToList();

            if (Manager.ModbusMaster.IsNotNull())
            {
                foreach (var address in Manager.ModbusMaster.DriveAddresses)
                {
                    if (address.IsNull())
                    {
                        continue;
                    }
                    readableData.Add(address);
                }
            }

            foreach (var device in dsiSlaveDevices)
            {
                if (device.PortNumber == Manager.ModbusMasterPort)
                {
                    continue; //CommModbus addresses are handled by the Master Modbus
                }
                readableData.Add(device.CommNodeAddr);
            }
            #endregion

            readableData.ReadAllRetry(token);
        }

    }
}
