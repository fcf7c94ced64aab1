using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.DynamicPeripheral
{
  /// <summary>
  /// Implements Dynamic Peripheral Interfaces
  /// </summary>
  public class DynamicPeripheralDefinitionDpiAdapter : IConnectionDefinitionAdapter, IDefinitionCacheAdapter
  {
    #region IDefinitionAdapter Members

    /// <summary>
    /// Create empty definition data
    /// </summary>
    /// <returns>Empty definition data</returns>
    public RecordInfo CreateEmptyData()
    {
      return new DynamicPeripheralDefinitionData();
    }

    /// <summary>
    /// Sets the definition data.
    /// </summary>
    /// <param name="databaseData">the definition data from database.</param>
    /// <param name="target">the target IDataManager that definition data is being downloaded to.</param>
    public void SetData(RecordInfo databaseData, IDataManager target)
    {
      // The target must implement IDpiDynamicPeripheralClass and the data must be
      // DynamicPeripheralDefinitionData, otherwise the casts throw InvalidCastException.
      IDpiDynamicPeripheralClass dpiDynamicPeripheralClass = (IDpiDynamicPeripheralClass)target;
      dpiDynamicPeripheralClass.DefinitionData = (DynamicPeripheralDefinitionData)databaseData;
    }

    #endregion

    #region IDefinitionCacheAdapter Members

    /// <summary>
    /// Gets the load ratio from the database record.
    /// </summary>
    /// <param name="owner">the device this information will load onto.</param>
    /// <param name="definitionData">the definition data.</param>
    /// <returns>
    /// Load Ratio value
    /// </returns>
    public uint? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
    {
      // A ratio is given only when UpgradeDefinitionData will actually talk to the device, that is
      // when the data is older than Version1 and the peripheral is supported. Otherwise null is
      // returned.
      if (definitionData.Version >= DpiModuleData.Version1)
      {
        return null;
      }
      // The owner must implement both interfaces, or the casts throw InvalidCastException.
      var loadedData = (IModuleData)(IDpiDynamicPeripheralClass)owner;
      if (!loadedData.IsSupported)
      {
        return null;
      }
      return 500;
    }

    /// <summary>
    /// Upgrades the definition data to use the latest fields for the device. This allows
    /// definition classes to enhance their definition data while retaining backwards compatibility.
    /// </summary>
    /// <param name="token">The task token.</param>
    /// <param name="owner">The device that owns this definition.</param>
    /// <param name="definitionData">The definition data.</param>
    /// <param name="connection">The connection.</param>
    /// <param name="updatedDataFromConnection">if set to <c>true</c> [updated data from connection].</param>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Required general exception handling.")]
    [SuppressMessage("ReSharper", "ExceptionNotDocumented", Justification = "Third party wrapper")]
    public void UpgradeDefinitionData(TaskToken token, IDataManager owner, RecordInfo definitionData, IConnection connection, out bool updatedDataFromConnection)
    {
      updatedDataFromConnection = false;
      IDpiDynamicPeripheralClass dpiDynamicPeripheralClass = (IDpiDynamicPeripheralClass)owner;
      DynamicPeripheralDefinitionData dynamicPeripheralDefinitionData = (DynamicPeripheralDefinitionData)definitionData;
      // Data already at Version1 or later came from the device or from IUXML and is not read
      // again.
      if (definitionData.Version >= DpiModuleData.Version1)
      {
        // already the latest version
        return;
      }

      // For an unsupported peripheral nothing is read and the version is left unchanged.
      if (!dpiDynamicPeripheralClass.IsSupported)
      {
        return;
      }
      byte port = dpiDynamicPeripheralClass.PortNumber;
      bool virtualDevice = dpiDynamicPeripheralClass.IsVirtualDevice;
      token.Progress.Report(Resources.SettingUpDynamicPeripheral);

      DpiMessage message;
      string progress = Resources.SettingUpDynamicPeripheral;
      // The instance count is read on its own first, because it decides how many messages the
      // batch below contains. A count of 0 sends an empty batch, adds no items and still marks the
      // data as upgraded.
      ushort numberOfInstances = ReadNumberOfInstances(connection, port, virtualDevice).GetIfValid(token);

      var messages = new List<Tuple<OnlineMessage, string, object>>();

      // Get the items with no states
      ushort instance;
      for (instance = 1; instance <= numberOfInstances; instance++)
      {
        message = MessageReadPortNumber(port, virtualDevice, instance);
        messages.Add(new Tuple<OnlineMessage, string, object>(message, progress, null));

        message = MessageReadFirstSelectionParameterNumber(port, virtualDevice, instance);
        messages.Add(new Tuple<OnlineMessage, string, object>(message, progress, null));

        message = MessageReadSecondSelectionParameterNumber(port, virtualDevice, instance);
        messages.Add(new Tuple<OnlineMessage, string, object>(message, progress, null));

        message = MessageReadSizeOfPeripheralMappingTable(port, virtualDevice, instance);
        messages.Add(new Tuple<OnlineMessage, string, object>(message, progress, null));

        message = MessageReadFirstActualParameterNumber(port, virtualDevice, instance);
        messages.Add(new Tuple<OnlineMessage, string, object>(message, progress, null));

        message = MessageReadSecondActualParameterNumber(port, virtualDevice, instance);
        messages.Add(new Tuple<OnlineMessage, string, object>(message, progress, null));

        message = MessageReadActivePeripheralSelector(port, virtualDevice, instance);
        messages.Add(new Tuple<OnlineMessage, string, object>(message, progress, null));
      }

      // The token is split with weights 1 and 7, one part for the per-instance attribute batch and
      // one for the mapping-table batch, so progress covers both round trips.
      var tokens = token.Split(new uint[] { 1, 7 });

      var resultMessages = connection.SendMultipleMessages(tokens[0], messages);

      var tableSizes = new List<ushort>();

      // Clear out the sent instance messages
      messages.Clear();

      // Get the peripheral mapping tables
      ushort mapTableNumber = 0;
      // Results come back in the order they were queued, seven per instance, so a stride of 7 with
      // offsets 0 to 6 matches the order of the calls in the loop above. Adding, removing or
      // reordering a read there shifts every offset here.
      for (int mappingTableMessageIndex = 0; mappingTableMessageIndex < resultMessages.Count; mappingTableMessageIndex += 7)
      {
        mapTableNumber++;

        var item = new DynamicPeripheralDefinitionItemData();
        dynamicPeripheralDefinitionData.Items.Add(item);

        item.PortNumber = DpiCommTranslator.InterpretByteRead(resultMessages[mappingTableMessageIndex], connection).GetIfValid(token);
        item.FirstSelectionParameterNumber = DpiCommTranslator.InterpretUInt16Read(resultMessages[mappingTableMessageIndex + 1], connection).GetIfValid(token);
        item.SecondSelectionParameterNumber = DpiCommTranslator.InterpretUInt16Read(resultMessages[mappingTableMessageIndex + 2], connection).GetIfValid(token);

        ushort tableSize = DpiCommTranslator.InterpretUInt16Read(resultMessages[mappingTableMessageIndex + 3], connection).GetIfValid(token);
        tableSizes.Add(tableSize);

        // Each mapping-table read returns at most 96 bytes, so the read count is the size divided
        // by 96 and rounded up. For example, a size of 200 needs 3 reads of 96, 96 and 8 bytes,
        // and a size of 0 needs no reads.
        var fullReads = (ushort)Math.Ceiling((double)tableSize / 96);

        for (ushort i = 0; i < fullReads; i++)
        {
          // mapTableNumber counts from 1, so it matches the instance numbers used when the
          // attributes were requested. Instance 0 is used only for the instance-count read.
          message = MessageReadPeripheralMappingTable(port, virtualDevice, mapTableNumber, i);
          messages.Add(new Tuple<OnlineMessage, string, object>(message, progress, null));
        }

        item.FirstActualParameterNumber = DpiCommTranslator.InterpretUInt16Read(resultMessages[mappingTableMessageIndex + 4], connection).GetIfValid(token);
        item.SecondActualParameterNumber = DpiCommTranslator.InterpretUInt16Read(resultMessages[mappingTableMessageIndex + 5], connection).GetIfValid(token);

        var active = InterpretActivePeripheralSelector(resultMessages[mappingTableMessageIndex + 6], connection).GetIfValid(token);
        item.SelectorParmeterNumberConfig = active.Item1;
        item.SelectorParameterNumberActual = active.Item2;
        item.SelectorEnumerationValue = active.Item3;
      }

      // Mapping replies are consumed in queue order through mappingsIndex, so the loop below must
      // walk the instances and reads in the same order they were queued above.
      var mappings = connection.SendMultipleMessages(tokens[1], messages, (r, o) => InterpretMappingTableRead(r, connection));

      var mappingsIndex = 0;
      for (instance = 0; instance < numberOfInstances; instance++)
      {
        // Here the instance counts from 0 and indexes Items and tableSizes, which were filled once
        // per instance in the same order.
        var item = dynamicPeripheralDefinitionData.Items[instance];
        var tableSize = tableSizes[instance];
        var fullReads = (ushort)Math.Ceiling((double)tableSize / 96);

        for (var i = 0; i < fullReads; i++)
        {
          int size = 96;

          if (i == fullReads - 1)
          {
            // Last one is a partial read
            size = tableSize - (i * 96);
          }
          // Each mapping entry is 4 bytes, so a full read holds 24 entries.
          int entriesInFullMessage = size / 4;

          var mapping = mappings[mappingsIndex];
          // The entry count decoded from each reply must equal the count expected from the table
          // size. Fewer or more entries than expected both throw, and the upgrade stops before the
          // version is raised.
          if (mapping.Count < entriesInFullMessage)
            new DpiResult(8).ThrowIfNotSuccess();
          if (mapping.Count > entriesInFullMessage)
            new DpiResult(9).ThrowIfNotSuccess();

          item.MappingTable.AddRange(mapping);

          mappingsIndex++;
        }

      }

      // The version is raised only after every read and size check has passed. If any step throws,
      // the data stays at the older version and the upgrade runs again next time.
      updatedDataFromConnection = true;
      definitionData.Version = DpiModuleData.Version1;
    }

    #endregion

    #region Numer of instances

    /// <summary>
    /// Gets the number of instances supported by the dynamic peripheral.
    /// </summary>
    /// <param name="connection">The connection</param>
    /// <param name="portNumber">The port.</param>
    /// <param name="virtualPort">if set to <c>true</c> [virtual port].</param>
    /// <returns>number of instances</returns>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Required general exception handling.")]
    [SuppressMessage("ReSharper", "ExceptionNotDocumented", Justification = "Third party wrapper")]
    [SuppressMessage("ReSharper", "FunctionNeverReturns", Justification = "Thrown exception")]
    public static Response<ushort> ReadNumberOfInstances(IConnection connection, byte portNumber, bool virtualPort)
    {
      var message = MessageReadNumberOfInstances(portNumber, virtualPort);
      return DpiCommTranslator.InterpretUInt16Read(connection.SendSyncIfValid(message), connection);
    }

    /// <summary>
    /// Messages the read number of instances.
    /// </summary>
    /// <param name="portNumber">The port number.</param>
    /// <param name="virtualPort">if set to <c>true</c> [virtual port].</param>
    /// <returns>Get Number of Instances Message</returns>
    public static DpiMessage MessageReadNumberOfInstances(byte portNumber, bool virtualPort)
    {
      return new DpiMessage
      {
        ServiceType = DpiService.DpiGet,
        Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
        ClassNumber = 0x37,
        InstanceNumber = 0,
        AttributeNumber = 2,
      };
    }

    /// <summary>
    /// Messages the read port number.
    /// </summary>
    /// <param name="portNumber">The port number.</param>
    /// <param name="virtualPort">if set to <c>true</c> [virtual port].</param>
    /// <param name="instance">The instance.</param>
    /// <returns>Get Port Number</returns>
    public static DpiMessage MessageReadPortNumber(byte portNumber, bool virtualPort, ushort instance)
    {
      return new DpiMessage
      {
        ServiceType = DpiService.DpiGet,
        Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
        ClassNumber = 0x37,
        InstanceNumber = instance,
        AttributeNumber = 1,
      };
    }

    /// <summary>
    /// Gets the first peripheral selection parameter number.
    /// </summary>
    /// <param name="portNumber">The port number.</param>
    /// <param name="virtualPort">if set to <c>true</c> [virtual port].</param>
    /// <param name="instance">The instance.</param>
    /// <returns>
    /// The first peripheral selection parameter number
    /// </returns>
    public static DpiMessage MessageReadFirstSelectionParameterNumber(byte portNumber, bool virtualPort, ushort instance)
    {
      return new DpiMessage
      {
        ServiceType = DpiService.DpiGet,
        Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
        ClassNumber = 0x37,
        InstanceNumber = instance,
        AttributeNumber = 2,
      };
    }

    /// <summary>
    /// Gets the second peripheral selection parameter number.
    /// </summary>
    /// <param name="portNumber">The port number.</param>
    /// <param name="virtualPort">if set to <c>true</c> [virtual port].</param>
    /// <param name="instance">The instance.</param>
    /// <returns>
    /// The second peripheral selection parameter number
    /// </returns>
    public static DpiMessage MessageReadSecondSelectionParameterNumber(byte portNumber, bool virtualPort, ushort instance)
    {
      return new DpiMessage
      {
        ServiceType = DpiService.DpiGet,
        Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
        ClassNumber = 0x37,
        InstanceNumber = instance,
        AttributeNumber = 3,
      };
    }

    /// <summary>
    /// Gets the size of peripheral mapping table.
    /// </summary>
    /// <param name="portNumber">The port number.</param>
    /// <param name="virtualPort">if set to <c>true</c> [virtual port].</param>
    /// <param name="instance">The instance.</param>
    /// <returns>Size of the peripheral mapping table.</returns>
    public static DpiMessage MessageReadSizeOfPeripheralMappingTable(byte portNumber, bool virtualPort, ushort instance)
    {
      return new DpiMessage
      {
        ServiceType = DpiService.DpiGet,
        Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
        ClassNumber = 0x37,
        InstanceNumber = instance,
        AttributeNumber = 4,
      };
    }
    #endregion

    #region Mapping table for Peripheral

    /// <summary>
    /// Gets the portion of the peripheral mapping table that the dynamic peripheral supports
    /// </summary>
    /// <param name="portNumber">The port number.</param>
    /// <param name="virtualPort">if set to <c>true</c> [virtual port].</param>
    /// <param name="instance">The instance.</param>
    /// <param name="getIndex">The get index.</param>
    /// <returns>the portion of the peripheral mapping table that the dynamic peripheral supports</returns>
    public static DpiMessage MessageReadPeripheralMappingTable(byte portNumber, bool virtualPort, ushort instance, ushort getIndex)
    {
      return new DpiMessage
      {
        ServiceType = DpiService.DpiGet,
        Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
        ClassNumber = 0x37,
        InstanceNumber = instance,
        AttributeNumber = 5,
        ServiceData = BitConverter.GetBytes(getIndex)
      };
    }

    /// <summary>
    /// Interprets the read of a mapping table.
    /// </summary>
    /// <param name="response">The response.</param>
    /// <param name="connection">The connection to use to determine endianness.</param>
    /// <returns>The mapping table.</returns>
    public static Response<List<DynamicPeripheralDefinitionItemMappingTableData>> InterpretMappingTableRead(OnlineResponseMessage response, IConnection connection)
    {
      int index = 0;
      var result = DpiCommTranslator.InterpretBaseDpi(response, ref index, connection);
      if (!result.IsSuccess())
      {
        return new Response<List<DynamicPeripheralDefinitionItemMappingTableData>>(result);
      }

      byte[] data = response.Data;
      List<DynamicPeripheralDefinitionItemMappingTableData> dynamicPeripheralDefinitionItemMappingTableData = new List<DynamicPeripheralDefinitionItemMappingTableData>();

      // Bytes are consumed in groups of 4 starting after the DPI header. Any trailing 1 to 3 bytes
      // are ignored, and UpgradeDefinitionData catches the resulting short count.
      for (; index < data.Length - 3; index += 4)
      {
        var p = new DynamicPeripheralDefinitionItemMappingTableData();
        p.FirstSelectionParameterValue = data[index];
        p.SecondSelectionParameterValue = data[index + 1];
        p.FamilyCode = data[index + 2];
        p.ConfigCode = data[index + 3];
        dynamicPeripheralDefinitionItemMappingTableData.Add(p);
      }

      // The timestamp is DateTime.MinValue rather than the receive time of the reply.
      return new Response<List<DynamicPeripheralDefinitionItemMappingTableData>>(dynamicPeripheralDefinitionItemMappingTableData, DateTime.MinValue);
    }

    #endregion

    #region Actual Parameter for Device
    /// <summary>
    /// Gets the first actual parameter number for the peripheral.
    /// </summary>
    /// <param name="portNumber">The port number.</param>
    /// <param name="virtualPort">if set to <c>true</c> [virtual port].</param>
    /// <param name="instance">The instance.</param>
    /// <returns>the first actual parameter number for the peripheral</returns>
    public static DpiMessage MessageReadFirstActualParameterNumber(byte portNumber, bool virtualPort, ushort instance)
    {
      return new DpiMessage
      {
        ServiceType = DpiService.DpiGet,
        Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
        ClassNumber = 0x37,
        InstanceNumber = instance,
        AttributeNumber = 6,
      };
    }

    /// <summary>
    /// Gets the second actual parameter number for the peripheral.
    /// </summary>
    /// <param name="portNumber">The port number.</param>
    /// <param name="virtualPort">if set to <c>true</c> [virtual port].</param>
    /// <param name="instance">The instance.</param>
    /// <returns>
    /// the second actual parameter number for the peripheral
    /// </returns>
    public static DpiMessage MessageReadSecondActualParameterNumber(byte portNumber, bool virtualPort, ushort instance)
    {
      return new DpiMessage
      {
        ServiceType = DpiService.DpiGet,
        Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
        ClassNumber = 0x37,
        InstanceNumber = instance,
        AttributeNumber = 7,
      };
    }

    /// <summary>
    /// Gets the active peripheral selector.
    /// </summary>
    /// <param name="portNumber">The port number.</param>
    /// <param name="virtualPort">if set to <c>true</c> [virtual port].</param>
    /// <param name="instance">The instance.</param>
    /// <returns>
    /// he active peripheral selector.
    /// </returns>
    public static DpiMessage MessageReadActivePeripheralSelector(byte portNumber, bool virtualPort, ushort instance)
    {
      return new DpiMessage
      {
        ServiceType = DpiService.DpiGet,
        Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
        ClassNumber = 0x37,
        InstanceNumber = instance,
        AttributeNumber = 8,
      };
    }

    /// <summary>
    /// Interprets the response to get Active Peripheral Selector.
    /// </summary>
    /// <param name="response">The response.</param>
    /// <param name="connection">The connection to use to determine endianness.</param>
    /// <returns>
    /// the peripheral selectors
    /// </returns>
    public static Response<Tuple<ushort, ushort, byte>> InterpretActivePeripheralSelector(OnlineResponseMessage response, IConnection connection)
    {
      int index = 0;
      var result = DpiCommTranslator.InterpretBaseDpi(response, ref index, connection);
      if (!result.IsSuccess())
      {
        return new Response<Tuple<ushort, ushort, byte>>(result);
      }

      // The reply must be exactly 5 bytes: two UInt16 parameter numbers followed by one
      // enumeration byte.
      result = DpiParsing.VerifyMinMaxSize(response.Data, index, 5, 5);
      if (!result.IsSuccess())
      {
        return new Response<Tuple<ushort, ushort, byte>>(result);
      }

      // BitConverter uses the byte order of the host machine, not the order reported by the
      // connection.
      var selectorParamConfigNumber = BitConverter.ToUInt16(response.Data, index);
      var selectorParamActualNumber = BitConverter.ToUInt16(response.Data, index + 2);
      var enumValue = response.Data[index + 4];

      return new Response<Tuple<ushort, ushort, byte>>(new Tuple<ushort, ushort, byte>(selectorParamConfigNumber, selectorParamActualNumber, enumValue), response.ReceiveTimeStamp);
    }

    #endregion
  }
}
