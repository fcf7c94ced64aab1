using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.StatusEvent
{
   /// <summary>
   /// Adapter for reading and writing fault definition information.
   /// </summary>
   public class FaultsDefinitionDpiAdapter : IConnectionDefinitionAdapter, IDefinitionCacheAdapter
   {
      /// <summary>
      /// Gets the load ratio for loading the RecordInfo derived class.
      /// For most implementors, this should return null.  But, if you need multiple derived classes
      /// for the same definition type for backwards compatability reasons then you might differ depending
      /// on the data version.  When the load ratio is higher, the load will happen later in the process and
      /// should thus pick up legacy definitions first and then override with modern definitions if any were
      /// loaded.
      /// </summary>
      /// <param name="owner">The data manager.</param>
      /// <param name="definitionData">The definition data</param>
      /// <returns>The load ratio.</returns>
      public uint? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
      {
         // out-of-date legacy data that no longer complies to the standard is placed in version 0
         if (definitionData.Version >= DpiModuleData.Version1)
         {
            // Current-version data gets no ratio, so it loads at the default point and can
            // override the legacy definitions that were loaded earlier.
            return null;
         }

         // Devices with the advanced status and event object do not use this legacy layout, so the
         // legacy ratio is not applied to them even for old data.
         if (((IDpiModuleData)owner).DeviceInfo.ExtendedSupportBits.ConstantOptions.HasFlag(DpiProductExtendedSupportOptions.AdvancedStatusAndEventObject))
         {
            // No load ratio here, the same as for current-version data.
            return null;
         }

         // We need to load this legacy type before the modern type.
         return 2u;
      }

      /// <summary>
      /// This method is used to upgrade the RecordInfo derived type (the fault definition data)
      /// that has been loaded from something other than the current version and was not overwritten
      /// with current onced loaded.  It provides the IDataManager in case any knowledge about the IDataManager
      /// is required to perform the upgrade.  It does not provde a load ratio parameter because there should
      /// be only a single occurance of this going to zero for a given IDataManager.
      /// </summary>
      /// <param name="token">The token used to request cancellation.</param>
      /// <param name="owner">The data manager.</param>
      /// <param name="definitionData">The faults definition data to upgrade.</param>
      /// <param name="connection">The IConnection that can be used for upgrading if wanted.</param>
      /// <param name="updatedDataFromConnection">Set to true if updated information was read from the connection.</param>
      public void UpgradeDefinitionData(TaskToken token, IDataManager owner, RecordInfo definitionData, IConnection connection, out bool updatedDataFromConnection)
      {
         // Set default out variable settings.
         updatedDataFromConnection = false;

         // Add the non-upgradeable information
         InitializationInformation inits = new InitializationInformation
                                           {
                                              Token = token,
                                              DataManager = (IDpiFaultsClass)owner,
                                              DefinitionData = (FaultsDefinitionData)definitionData,
                                              Connection = connection,
                                              UpdatedFromConnection = false
                                           };

         // Not supported, cut out early
         if (!inits.DataManager.IsSupported)
         {
            // Returning before the version is stamped leaves unsupported data at its old version,
            // and no reads are sent.
            return;
         }

         // Don't upgrade current data.
         if (inits.DefinitionData.Version >= DpiModuleData.Version1)
         {
            // Data that is already at Version1 is left alone, so an upgrade runs at most once per
            // definition.
            return;
         }

         // As in GetLoadRatio, advanced devices are left at their old version with no reads from
         // the connection.
         if (((IDpiModuleData)owner).DeviceInfo.ExtendedSupportBits.ConstantOptions.HasFlag(DpiProductExtendedSupportOptions.AdvancedStatusAndEventObject))
         {
            // Advanced status faults just need the one step now.
            return;
         }

         // The fault data list is read only when the device advertises fault data support;
         // otherwise the list stays as loaded.
         if (((IDpiModuleData)inits.DataManager).DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.FaultData))
         {
            // This runs before the fault count read and the version stamp. If it fails, the token
            // can throw, and the data then keeps its old version.
            InitializeFaultDataList(inits);
         }

         // Initialize any of the missing data.
         InitializeNumberOfFaults(inits);

         // Cleanup and leave.
         inits.DefinitionData.Version = DpiModuleData.Version1;
         // The version is stamped only after every read has succeeded. A throw from ThrowIfEnding
         // leaves the data unmarked, so the upgrade is tried again later.
         updatedDataFromConnection = inits.UpdatedFromConnection;
      }

      /// <summary>
      /// Initializes the number of faults.
      /// </summary>
      /// <param name="initInfo">The init information.</param>
      private void InitializeNumberOfFaults(InitializationInformation initInfo)
      {
         // This reads the total number of faults attribute, not the number of recorded faults.
         Response<UInt16> response = ReadNumberOfInstances(initInfo.Connection, initInfo.Port, initInfo.IsVirtual);
         // Throws on cancellation or a failed result; response.Data is assigned only after this
         // check passes.
         initInfo.Token.ThrowIfEnding(response.Result);
         // This overwrites any count that was loaded from the database.
         initInfo.DefinitionData.NumberOfFaults = response.Data;
         // Set after the read succeeds, so the caller knows the definition now holds device data
         // and may need saving.
         initInfo.UpdatedFromConnection = true;
      }

      /// <summary>
      /// Reads the number of instances available from the device for this dpi object type.
      /// </summary>
      /// <param name="connection">The connection to use to read the value.</param>
      /// <param name="portNumber">The port number of the device.</param>
      /// <param name="isVirtual">Whether the device is a virtual device.</param>
      /// <returns>The response for the request of this value.</returns>
      public static Response<UInt16> ReadNumberOfInstances(IConnection connection, byte portNumber, bool isVirtual)
      {
         // Create the message, send, parse result, and return.
         DpiMessage message = MessageReadNumberOfInstances(portNumber, isVirtual);
         // SendSyncIfValid blocks the calling thread until the reply arrives. Interpreting the
         // reply turns it into a single UInt16 count.
         return DpiCommTranslator.InterpretUInt16Read(connection.SendSyncIfValid(message), connection);
      }

      /// <summary>
      /// Reads the number of instances available from the device for this dpi object type.
      /// </summary>
      /// <param name="port">The port for communication to the device.</param>
      /// <param name="isVirtual">Whether the device is a virtual device.</param>
      /// <returns>The dpi message that should be sent to retrieve the number of instances.</returns>
      public static DpiMessage MessageReadNumberOfInstances(byte port, bool isVirtual)
      {
         // Same class and instance as the other fault reads; the TotalNumberOfFaults attribute
         // selects the device's overall fault capacity.
         DpiMessage message = new DpiMessage
         {
            ServiceType = DpiService.DpiGet,
            Path = DpiParsing.GetMessagePath(port, isVirtual),
            ClassNumber = 19,
            InstanceNumber = 0,
            AttributeNumber = 2,
            Priority = MessagePriority.High
         };
         // Only builds the message; ReadNumberOfInstances does the sending.
         return message;
      }

      /// <summary>
      /// Initializes the fault data list.
      /// </summary>
      /// <param name="initInfo">The init information for this upgrade procedure.</param>
      private void InitializeFaultDataList(InitializationInformation initInfo)
      {
         // Perform the read of the information.
         Response<List<UInt16>> response = ReadFaultDataList(initInfo);

         // Check for correctness and cancellation.
         initInfo.Token.ThrowIfEnding(response.Result);

         // Now, strip off any parameters that were found.
         AddFaultData(initInfo, response);

         // We're done here, so cleanup.
         initInfo.UpdatedFromConnection = true;
      }

      /// <summary>
      /// Adds the faults data from the definition to the definition data.
      /// </summary>
      /// <param name="initInfo">The init information.</param>
      /// <param name="faultDataListResponse">The response to the fault data request to the connection object.</param>
      private void AddFaultData(InitializationInformation initInfo, Response<List<UInt16>> faultDataListResponse)
      {
         // Get the parameters to use for finding the descriptors for the read information.
         IDpiParametersClass parameters = (initInfo.DataManager).Parameters;

         // Go through all the records.
         foreach (UInt16 faultConnectionNumber in faultDataListResponse.Data)
         {
            // Fault data IDs that have no matching parameter in the data manager are dropped
            // silently, so the list can end up shorter than the device reply.
            IDpiParameterItem parameterItem;
            // The fault data ID is used directly as the key into the parameter items, so each
            // entry refers to a parameter number.
            if (parameters.Items.TryGetValue(faultConnectionNumber, out parameterItem))
            {
               // The descriptor is taken from the current parameter item, so a parameter with no
               // descriptor loaded yet is still stored with whatever value it currently holds.
               // Entries are appended to the existing list, so running this again would add
               // duplicates.
               initInfo.DefinitionData.FaultDataList.Add(new Tuple<ushort, DpiParameterDescriptor>(faultConnectionNumber, parameterItem.Descriptor));
            }
         }
      }

      /// <summary>
      /// Reads the fault data list from the connection.
      /// </summary>
      /// <param name="initInfo">The init information.</param>
      /// <returns>The result of the read with details.</returns>
      private Response<List<UInt16>> ReadFaultDataList(InitializationInformation initInfo)
      {
         // Create the message and try the read.
         DpiMessage message = MessageReadFaultDataList(initInfo);
         // ParseFaultList does the decoding of the reply; this method adds no checks of its own.
         return DpiExtensions.BasicSyncRead<List<UInt16>>(initInfo.Connection, message, ParseFaultList);
      }

      /// <summary>
      /// Parses the data from the response into a fault parameter ID list
      /// </summary>
      /// <param name="data">The data retrieved from the connection object.</param>
      /// <param name="startIndex">The index into the data where the reading should begin.</param>
      /// <param name="value">This is the output if the parsing was successful.</param>
      /// <returns>Success if no parsing problems occurred.  Failure otherwise.</returns>
      public static Result ParseFaultList(byte[] data, ref Int32 startIndex, out List<UInt16> value)
      {
         // Get the list size
         byte listSize = Convert.ToByte(data[startIndex]);

         // Move past the list size.
         startIndex += 2;

         // Create the list
         List<UInt16> list = new List<UInt16>();

         // Go through each index
         for (UInt16 currentIndex = 1; currentIndex <= listSize; currentIndex++)
         {
            // Get the itemusing the right index
            UInt16 item = BitConverter.ToUInt16(data, startIndex);

            // Add the item
            list.Add(item);

            // Move past the item.
            startIndex += 2;

         }

         // Set the out variable
         value = list;

         // We'll consider this successful
         return Result.GetSuccessResult();
      }

      /// <summary>
      /// Creates the fault data list read message.
      /// </summary>
      /// <param name="initInfo">The init information.</param>
      /// <returns>The read message.</returns>
      private DpiMessage MessageReadFaultDataList(InitializationInformation initInfo)
      {
         // Only the attribute number differs from the other fault reads; it selects the fault data
         // list.
         DpiMessage message = new DpiMessage
                              {
                                 ServiceType = DpiService.DpiGet,
                                 Path = DpiParsing.GetMessagePath(initInfo.Port, initInfo.IsVirtual),
                                 ClassNumber = 19,
                                 InstanceNumber = 0,
                                 AttributeNumber = 4,
                                 Priority = MessagePriority.High
                              };
         // Only builds the message; ReadFaultDataList does the sending.
         return message;
      }

      /// <summary>
      /// Creates the empty data.
      /// </summary>
      /// <returns>The new blank RecordInfo object.</returns>
      public RecordInfo CreateEmptyData()
      {
         // Produces a blank FaultsDefinitionData, the same object the XML adapter creates, so the
         // two adapters can share one definition.
         return new FaultsDefinitionData();
      }

      /// <summary>
      /// Sets the data.
      /// </summary>
      /// <param name="databaseData">The database data which should be pushed into it's place.</param>
      /// <param name="target">The target IDataManager of the data.</param>
      public void SetData(RecordInfo databaseData, IDataManager target)
      {
         ((IDpiFaultsClass)target).DefinitionData = (FaultsDefinitionData)databaseData;
      }


      /// <summary>
      /// This class is used to condense information before and during initialization.
      /// </summary>
      private class InitializationInformation
      {
         /// <summary>
         /// Gets or sets the token.
         /// </summary>
         /// <value>
         /// The token.
         /// </value>
         public TaskToken Token { get; set; }

         /// <summary>
         /// Gets or sets the data manager.
         /// </summary>
         /// <value>
         /// The data manager.
         /// </value>
         public IDpiFaultsClass DataManager { get; set; }

         /// <summary>
         /// Gets or sets the definition data.
         /// </summary>
         /// <value>
         /// The definition data.
         /// </value>
         public FaultsDefinitionData DefinitionData { get; set; }

         /// <summary>
         /// Gets or sets the connection.
         /// </summary>
         /// <value>
         /// The connection.
         /// </value>
         public IConnection Connection { get; set; }

         /// <summary>
         /// Gets the port.
         /// </summary>
         /// <value>
         /// The port.
         /// </value>
         public byte Port
         {
            // These values are read from the data manager each time they are used, so a port
            // change between reads is picked up.
            get { return DataManager.Port.Number; }
         }

         /// <summary>
         /// Gets the virtual port.
         /// </summary>
         public bool IsVirtual
         {
            // Read from the data manager on each access, the same as Port.
            get { return DataManager.IsVirtualDevice; }
         }

         /// <summary>
         /// Gets or sets a value indicating whether [updated from connection].
         /// </summary>
         /// <value>
         /// <c>true</c> if [updated from connection]; otherwise, <c>false</c>.
         /// </value>
         public bool UpdatedFromConnection { get; set; }
      }
   }
}
