/*
 * Moves the Comm Modbus node addresses between live parameters and a CommModbusLiveData record.
 * GetData snapshots the master's drive addresses as a positional list and each slave port's node
 * address keyed by port. SetData applies such a record back. A zero address marks an empty slot in
 * both directions: GetData writes 0 for a missing master entry, and SetData turns 0 into null.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using System;
using System.Linq;
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
    public class CommModbusLiveCacheAdapter : ILiveCacheAdapter
    {
        public IDsiCommModbusClass Manager { get; private set; }

        public CommModbusLiveCacheAdapter(IDsiCommModbusClass manager)
        {
            this.Manager = manager;
        }

        public RecordInfo CreateEmptyData()
        {
            return new CommModbusLiveData();
        }

        /// <summary>
        /// Master addresses are matched by index, so the record must keep the order GetData
        /// produced. Example: with three drive addresses and CommNodes [7, 0], slot 0 gets 7, slot
        /// 1 gets null from the 0, and slot 2 gets null because the record has no third entry.
        /// </summary>
        public void SetData(RecordInfo recordData, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            var data = (CommModbusLiveData) recordData;
            if (Manager.ModbusMaster.IsNotNull())
            {
                for (int i = 0; i < Manager.ModbusMaster.DriveAddresses.Count; i++)
                {
                    var addr = Manager.ModbusMaster.DriveAddresses[i];
                    if (addr.IsNull())
                    {
                        continue;
                    }
                    byte? driveAddress = (byte) 0;
                    // A missing entry starts from 0 so that it falls into the null case just
                    // below.
                    if (data.CommNodes.Count > i)
                    {
                        driveAddress = data.CommNodes[i];
                    }

                    if (driveAddress == 0)
                    {
                        driveAddress = null;
                    }
                    addr.SetDataOrDefault(driveAddress, options, utcTimeStamp, updater);
                }
            }
         
            #region Set Modbus Slaves

            // ToDictionary throws if two slave entries share a port number.
            var deviceData = data.SlaveData.ToDictionary(m=>m.Port);
            
            IDsiSlaveModbusClass drvModbus = null;
            // Slaves are matched by port, not by order. A slave with no entry in the record, or
            // with a drive node of 0, gets null.
            var dsiSlaveDevices = this.Manager.Node.Ports.Values.Where(m => m.Data.TryGetValue(out drvModbus)).Select(m => drvModbus);
            foreach (var device in dsiSlaveDevices)
            {
                // The master port and this module's own port are left out, matching what GetData
                // writes.
                if (device.PortNumber == Manager.ModbusMasterPort || device.PortNumber == Manager.PortNumber)
                {
                    continue; //CommModbus addresses are handled by the Master Modbus
                }
                byte port = device.PortNumber;
                byte? driveAddress = 0;
                CommModbusLiveItemData liveData;
                if (deviceData.TryGetValue(port, out liveData))
                {
                    driveAddress = liveData.DriveNode;
                }
                
                if (driveAddress == 0)
                {
                    driveAddress = null;
                }

                device.CommNodeAddr.SetDataOrDefault(driveAddress, options, utcTimeStamp, updater);
               
            }
            #endregion
        }

        public RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            var info = new CommModbusLiveData();

            #region Command Modbus
            if (Manager.ModbusMaster.IsNotNull())
            {
                foreach (var addr in Manager.ModbusMaster.DriveAddresses)
                {
                    if (addr.IsNull())
                    {
                        // A placeholder 0 keeps later addresses at the same index, which SetData
                        // relies on.
                        info.CommNodes.Add((byte)0);
                        continue;
                    }
                    info.CommNodes.Add(addr.Data.Value);
                }
            }
            #endregion Command Modbus

            #region Modbus Slaves
            IDsiSlaveModbusClass drvModbus = null;
            var dsiSlaveDevices = this.Manager.Node.Ports.Values.Where(m => m.Data.TryGetValue(out drvModbus)).Select(m => drvModbus);
            foreach (var device in dsiSlaveDevices)
            {
                if (device.PortNumber == Manager.ModbusMasterPort || device.PortNumber == Manager.PortNumber)
                {
                    continue; //CommModbus addresses are handled by the Master Modbus
                }
                var deviceData = new CommModbusLiveItemData
                {
                    Port = device.PortNumber,
                    DriveNode = device.CommNodeAddr.Data.Value
                };
                info.SlaveData.Add(deviceData);
            }
            #endregion Modbus Slaves
            return info;
        }

        public RecordInfo MergeData(RecordInfo originalValue, RecordInfo modifiedValue, RecordInfo importingValue)
        {
            // The merged record is returned as an unfrozen clone.
            return (RecordInfo)originalValue.MergeDataClass(modifiedValue, importingValue).CloneUnfrozen();
        }

        /// <summary>
        /// Nothing is removed; both records are left as they are.
        /// </summary>
        public void RemoveIdenticalInformation(RecordInfo toUpdate,IDataManager toUpdateManager, RecordInfo source, IDataManager sourceManager)
        {
            return;
        }

    }
}
