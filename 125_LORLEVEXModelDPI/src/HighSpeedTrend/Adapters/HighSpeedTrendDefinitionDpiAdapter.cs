/*
 * Fills in high speed trend definition data by querying the device over DPI, and moves that data
 * between the database record and the device object. GetLoadRatio tells the caller whether an
 * upgrade is due. UpgradeDefinitionData first reads the maximum mode number, then reads buffer
 * count, buffer size and time per tick for each mode, then trigger options and option support
 * bits, and finally marks the record Version1. Every Get wrapper passes its response result to the
 * token's ThrowIfEnding before returning the data. Every Read method builds a Get on class 0x33,
 * instance 0, and interprets the reply as an integer.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.Properties;
using System;
using System.Collections.Generic;

namespace LORLEVEX.Model.DPI.HighSpeedTrend.Adapters
{
    public class HighSpeedTrendDefinitionDpiAdapter
        : IConnectionDefinitionAdapter,
          IDefinitionCacheAdapter
    {
        /// <summary>
        /// The value GetLoadRatio returns while a record still needs upgrading from the connection.
        /// </summary>
        private const int NumberOfMessagesForUpdate = 12;

        public RecordInfo CreateEmptyData()
        {
            return new HighSpeedTrendDefinitionData();
        }

        /// <summary>
        /// Both casts are direct, so a target that is not an IDpiHighSpeedTrendClass, or a record
        /// that is not HighSpeedTrendDefinitionData, throws InvalidCastException.
        /// </summary>
        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            var hsTrendDevice = (IDpiHighSpeedTrendClass) target;

            hsTrendDevice.DefinitionData = (HighSpeedTrendDefinitionData) databaseData;
        }

        /// <summary>
        /// A record already at Version1 or later gives null, and so does a module whose IsSupported
        /// is false. Any other record, for example one at an earlier version on a supported module,
        /// gives 12.
        /// </summary>
        public uint? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
        {
            if (definitionData.Version >= DpiModuleData.Version1)
            {
                return null;
            }

            if (!((IDpiModuleData)owner).IsSupported)
            {
                return null;
            }

            return NumberOfMessagesForUpdate;
        }

        public void UpgradeDefinitionData(TaskToken token, IDataManager owner, RecordInfo definitionData, IConnection connection, out bool updatedDataFromConnection)
        {
            // The owner and the record are cast with as. If either is of another type, the
            // variable is null and the first member access on it throws.
            var hsTrendDevice = owner as IDpiHighSpeedTrendClass;
            var hsTrendDef = definitionData as HighSpeedTrendDefinitionData;
            // The port number and virtual flag are read from the device's DeviceInfo, not from the
            // device object itself.
            var connectionInfo = new DpiConnectionInfo
                                 {
                                     PortNumber = ((IStdDriveModuleData)((IDpiModuleData)hsTrendDevice).DeviceInfo).PortNumber, 
                                     IsVirtual = ((IDpiModuleData)((IDpiModuleData)hsTrendDevice).DeviceInfo).IsVirtualDevice,
                                     Connection = connection
                                 };

            // The maximum mode number has to be read first because it bounds the per-mode loop
            // that follows.
            var maximumModeNumber = GetMaximumModeNumber(connectionInfo, token);
            // Options are added to the record's existing list. The list is not cleared first.
            this.GenerateTrendConfigurationOptions(hsTrendDef.TrendConfigurationOptions, maximumModeNumber, connectionInfo, token);
            hsTrendDef.TriggerOptions = GetTriggerOptions(connectionInfo, token);
            hsTrendDef.OptionSupportBits = GetOptionSupportBits(connectionInfo, token);
            // The version is set only after every read has returned. If any step throws, the
            // record keeps its old version and GetLoadRatio still reports an upgrade as due.
            hsTrendDef.Version = DpiModuleData.Version1;

            // This is set to true on every normal return.
            updatedDataFromConnection = true;
        }

        private void GenerateTrendConfigurationOptions(IList<TrendConfigurationOption> configurationOptions,
                                                      ushort maximumModeNumber,
                                                      DpiConnectionInfo connection,
                                                      TaskToken token)
        {
            // The bound is inclusive. A maximum mode number of 2 gives modes 0, 1 and 2, which
            // means three options and nine requests.
            for (ushort i = 0; i <= maximumModeNumber; i++)
            {
                configurationOptions.Add(
                    new TrendConfigurationOption
                    {
                        NumberOfBuffers = this.GetTrendBufferCount(connection, i, token),
                        BufferSize = this.GetTrendBufferSize(connection, i, token),
                        SampleRate = this.GetTimePerTick(connection, i, token),
                    });
            }
        }

        /// <summary>
        /// Reads attribute 2 for one mode. The result is passed to ThrowIfEnding before the count
        /// is returned.
        /// </summary>
        private ushort GetTrendBufferCount(DpiConnectionInfo connectionInfo, ushort activeModeNumber, TaskToken token)
        {
            var response = this.ReadTrendBufferCount(connectionInfo, activeModeNumber);
            token.ThrowIfEnding(response.Result);
            
            return response.Data;
        }

        private Response<ushort> ReadTrendBufferCount(DpiConnectionInfo connectionInfo, ushort activeModeNumber)
        {
            // The mode number is sent as two bytes from BitConverter.GetBytes in the machine's
            // byte order. On a little-endian machine, mode 1 is sent as 0x01 0x00.
            var message = new DpiMessage
                          {
                              ServiceType = DpiService.DpiGet,
                              Path = DpiParsing.GetMessagePath(connectionInfo.PortNumber, connectionInfo.IsVirtual),
                              ClassNumber = 0x33,
                              InstanceNumber = 0x0,
                              AttributeNumber = 0x02, 
                              ServiceData = BitConverter.GetBytes(activeModeNumber), 
                              Priority = MessagePriority.Normal,
                          };

            // The reply is interpreted as a 16-bit value, which matches the ushort NumberOfBuffers
            // field.
            return connectionInfo.Connection.SendSyncIfValid(message)
                                 .InterpretUInt16Read(connectionInfo.Connection);
        }

        private uint GetTrendBufferSize(DpiConnectionInfo connectionInfo, ushort activeModeNumber, TaskToken token)
        {
            var response = this.ReadTrendBufferSize(connectionInfo, activeModeNumber);
            token.ThrowIfEnding(response.Result);

            return response.Data;
        }

        /// <summary>
        /// Attribute 3 for one mode, read as a 32-bit value and stored as BufferSize.
        /// </summary>
        private Response<uint> ReadTrendBufferSize(DpiConnectionInfo connectionInfo, ushort activeModeNumber)
        {
            var message = new DpiMessage
                          {
                              ServiceType = DpiService.DpiGet,
                              Path = DpiParsing.GetMessagePath(connectionInfo.PortNumber, connectionInfo.IsVirtual),
                              ClassNumber = 0x33,
                              InstanceNumber = 0x0,
                              AttributeNumber = 0x03,
                              ServiceData = BitConverter.GetBytes(activeModeNumber),
                              Priority = MessagePriority.Normal
                          };

            return connectionInfo.Connection.SendSyncIfValid(message)
                                 .InterpretUInt32Read(connectionInfo.Connection);
        }

        private uint GetTimePerTick(DpiConnectionInfo connectionInfo, ushort activeModeNumber, TaskToken token)
        {
            var response = this.ReadTimePerTick(connectionInfo, activeModeNumber);
            token.ThrowIfEnding(response.Result);

            return response.Data;
        }

        /// <summary>
        /// Attribute 4 for one mode, read as a 32-bit value and stored in the option's SampleRate.
        /// </summary>
        private Response<uint> ReadTimePerTick(DpiConnectionInfo connectionInfo, ushort activeModeNumber)
        {
            var message = new DpiMessage
                          {
                              ServiceType = DpiService.DpiGet,
                              Path = DpiParsing.GetMessagePath(connectionInfo.PortNumber, connectionInfo.IsVirtual),
                              ClassNumber = 0x33,
                              InstanceNumber = 0x0,
                              AttributeNumber = 0x04,
                              ServiceData = BitConverter.GetBytes(activeModeNumber),
                              Priority = MessagePriority.Normal
                          };

            return connectionInfo.Connection.SendSyncIfValid(message)
                                 .InterpretUInt32Read(connectionInfo.Connection);
        }

        private ushort GetMaximumModeNumber(DpiConnectionInfo connectionInfo, TaskToken token)
        {
            Response<ushort> response = this.ReadMaximumModeNumber(connectionInfo);
            token.ThrowIfEnding(response.Result);
            
            return response.Data;
        }

        private Response<ushort> ReadMaximumModeNumber(DpiConnectionInfo connectionInfo)
        {
            // Unlike the per-mode reads, this request carries no ServiceData.
            var message = new DpiMessage
                          {
                              ServiceType = DpiService.DpiGet,
                              Path = DpiParsing.GetMessagePath(connectionInfo.PortNumber, connectionInfo.IsVirtual),
                              ClassNumber = 0x33, 
                              InstanceNumber = 0x00, 
                              AttributeNumber = 0x05,
                              Priority = MessagePriority.Normal
                          };

            return connectionInfo.Connection.SendSyncIfValid(message)
                                 .InterpretUInt16Read(connectionInfo.Connection);
        }

        private TriggerOptions GetTriggerOptions(DpiConnectionInfo connectionInfo, TaskToken token)
        {
            Response<TriggerOptions> response = this.ReadTriggerOptions(connectionInfo);
            token.ThrowIfEnding(response.Result);
            
            return response.Data;
        }

        private Response<TriggerOptions> ReadTriggerOptions(DpiConnectionInfo connectionInfo)
        {
            var message = new DpiMessage
                          {
                              ServiceType = DpiService.DpiGet,
                              Path = DpiParsing.GetMessagePath(connectionInfo.PortNumber, connectionInfo.IsVirtual),
                              ClassNumber = 0x33,
                              InstanceNumber = 0x00,
                              AttributeNumber = 0x08, 
                              Priority = MessagePriority.Normal
                          };

            // The reply is read as a 64-bit value. On success, its bytes are turned back into a
            // ulong at offset 0 and cast to the TriggerOptions flags.
            var response = connectionInfo.Connection.SendSyncIfValid(message)
                                         .InterpretUInt64Read(connectionInfo.Connection);

            if (response.Result.IsSuccess())
            {
                // The time stamp is local DateTime.Now, not UTC.
                return new Response<TriggerOptions>((TriggerOptions)BitConverter.ToUInt64(response.Data.GetBytes(), 0),
                                                          DateTime.Now);   
            }
            else
            {
                // On failure, the response keeps the failed result, and GetTriggerOptions hands
                // that result to ThrowIfEnding.
                return new Response<TriggerOptions>(response);
            }
        }

        private OptionSupportBits GetOptionSupportBits(DpiConnectionInfo connectionInfo, TaskToken token)
        {
            Response<OptionSupportBits> response = this.ReadOptionSupportBits(connectionInfo);
            token.ThrowIfEnding(response.Result);
            
            return response.Data;
        }

        private Response<OptionSupportBits> ReadOptionSupportBits(DpiConnectionInfo connectionInfo)
        {
            var message = new DpiMessage
                          {
                              ServiceType = DpiService.DpiGet,
                              Path = DpiParsing.GetMessagePath(connectionInfo.PortNumber, connectionInfo.IsVirtual),
                              ClassNumber = 0x33, 
                              InstanceNumber = 0x00, 
                              AttributeNumber = 0x0B, 
                              Priority = MessagePriority.Normal
                          };
            
            var response = connectionInfo.Connection.SendSyncIfValid(message)
                                         .InterpretUInt64Read(connectionInfo.Connection);

            if (response.Result.IsSuccess())
            {
                return new Response<OptionSupportBits>((OptionSupportBits)BitConverter.ToUInt64(response.Data.GetBytes(), 0), DateTime.Now);   
            }
            else if (response.Result is DpiResult && ((DpiResult)response.Result).ErrorCode == DpiError.ClassNotSupported)
            {
                return new Response<OptionSupportBits>(OptionSupportBits.None, DateTime.Now);     
            }
            else
            {
                // Any other failure is passed on unchanged.
                return new Response<OptionSupportBits>(response);
            }
        }
    }
}
