/*
 * Upgrades an old status and event definition record by reading class 53 attributes from a live
 * DPI connection. GetLoadRatio and UpgradeDefinitionData apply the same gates: the record must be
 * older than Version1 and the device must advertise the advanced status and event object. The
 * upgrade reads the instance count, then runs a fixed sequence of Initialize steps for each
 * instance, adds the item and stamps the record as Version1. Every Initialize step passes a failed
 * result to the task token and sets the shared UpdatedFromConnection flag. The public Read and
 * Message pairs can also be called without that shared state.
 */
namespace LORLEVEX.Model.DPI.StatusEvent
{
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using Core;
   using Utilities;
   using Utilities.Message;

   public class StatusEventDefinitionDpiAdapter : IConnectionDefinitionAdapter
   {
      /// <summary>
      /// Returns 10 only for records older than Version1 on devices whose extended support bits
      /// include AdvancedStatusAndEventObject. Otherwise it returns null. The owner must implement
      /// IDpiModuleData, or the cast throws.
      /// </summary>
      public uint? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
      {
         if (definitionData.Version >= DpiModuleData.Version1)
         {
            return null;
         }

         if (!((IDpiModuleData) owner).DeviceInfo.ExtendedSupportBits.Data.Value.HasFlag(DpiProductExtendedSupportOptions.AdvancedStatusAndEventObject))
         {
            return null;
         }

         return 10;
      }

      /// <summary>
      /// Returns without changing anything if the class is unsupported, the device lacks the
      /// advanced object, or the record is already Version1. Otherwise it reads the count, builds
      /// one item per instance and marks the record Version1. The out flag is true once the count
      /// read has succeeded.
      /// </summary>
      public void UpgradeDefinitionData( TaskToken token, IDataManager owner, RecordInfo definitionData, IConnection connection, out bool updatedDataFromConnection )
      {
         updatedDataFromConnection = false;

         var initInfo = new InitializationInformation
                        {
                           Token = token,
                           DataManager = (IDpiStatusEventClass)owner,
                           DefinitionData = (StatusEventDefinitionData)definitionData,
                           Connection = connection,
                           UpdatedFromConnection = false
                        };

         if (!initInfo.DataManager.IsSupported)
         {
            return;
         }

         if (!((IDpiModuleData) initInfo.DataManager).DeviceInfo.ExtendedSupportBits.Data.Value.HasFlag(DpiProductExtendedSupportOptions.AdvancedStatusAndEventObject))
         {
            return;
         }

         if (initInfo.DefinitionData.Version >= DpiModuleData.Version1)
         {
            return;
         }

         var numberOfInstances = GetNumberOfInstances(initInfo);

         // Instances are numbered from 1, and instance 0 is the one queried for the count. A count
         // of 0 skips the loop, but the record is still stamped Version1.
         for ( ushort instance = 1; instance <= numberOfInstances; instance++ )
         {
            StatusEventDefinitionItemData itemData = new StatusEventDefinitionItemData();

            // The order matters: InitializeParameterList uses the DepthOfQueue set by
            // InitializeDepthOfQueue, and it sends no request when that depth is 0.
            InitializeOptionSupportBits(initInfo, instance, itemData);
            InitializeDepthOfQueue(initInfo, instance, itemData);
            InitializeParameterList(initInfo, instance, itemData);
            InitializeNumberOfStatusCodes(initInfo, instance, itemData);
            InitializeEventCodeList( token.GetZeroChild(), initInfo, instance, itemData );

            initInfo.DefinitionData.Items.Add(itemData);
            // Progress is the fraction of instances done. With 4 instances it reports 0.25, 0.5,
            // 0.75 and 1.0. The loop runs only when the count is at least 1, so this never divides
            // by zero.
            token.Progress.Report((double) instance / numberOfInstances);
         }
         initInfo.DefinitionData.Version = DpiModuleData.Version1;
         updatedDataFromConnection = initInfo.UpdatedFromConnection;
      }

      /// <summary>
      /// Shared state passed to every Initialize step. Port and IsVirtual are read from the data
      /// manager on each access, and each step sets UpdatedFromConnection after its read succeeds.
      /// </summary>
      private class InitializationInformation
      {
         public TaskToken Token { get; set; }
         public IDpiStatusEventClass DataManager { get; set; }
         public StatusEventDefinitionData DefinitionData { get; set; }
         public IConnection Connection { get; set; }
         public byte Port => DataManager.Port.Number;
         public bool IsVirtual => DataManager.IsVirtualDevice;
         public bool UpdatedFromConnection { get; set; }
      }

      #region Live Read Number Of Instances

      /// <summary>
      /// Reads attribute 2 of instance 0. A failed result goes to the token's ThrowIfEnding before
      /// the count is used.
      /// </summary>
      private ushort GetNumberOfInstances( InitializationInformation initInfo )
      {
         var response = ReadNumberOfInstances(initInfo.Connection, initInfo.Port, initInfo.IsVirtual);
         initInfo.Token.ThrowIfEnding(response.Result);
         initInfo.UpdatedFromConnection = true;
         return response.Data;
      }

      public static Response<ushort> ReadNumberOfInstances( IConnection connection, byte portNumber, bool isVirtual )
      {
         var message = MessageReadNumberOfInstances(portNumber, isVirtual);
         return DpiCommTranslator.InterpretUInt16Read(connection.SendSyncIfValid(message), connection);
      }

      /// <summary>
      /// Each Message builder in this class makes a low-priority DPI get to class 53 on the port's
      /// path. They differ only in instance and attribute number, and only the event code list
      /// request adds service data.
      /// </summary>
      public static DpiMessage MessageReadNumberOfInstances( byte port, bool isVirtual )
      {
         var message = new DpiMessage
                       {
                          ServiceType = DpiService.DpiGet,
                          Path = DpiParsing.GetMessagePath(port, isVirtual),
                          ClassNumber = 53,
                          InstanceNumber = 0,
                          AttributeNumber = 2,
                       };
         message.Priority = MessagePriority.Low;
         return message;
      }

      #endregion

      #region Live Read Option Support Bits

      private void InitializeOptionSupportBits( InitializationInformation initInfo, ushort instance, StatusEventDefinitionItemData itemData )
      {
         var response = ReadOptionSupportBits(initInfo.Connection, initInfo.Port, initInfo.IsVirtual, instance);
         initInfo.Token.ThrowIfEnding(response.Result);

         itemData.SupportBits = response.Data;
         initInfo.UpdatedFromConnection = true;
      }

      public static Response<StatusEventItemSupportBits> ReadOptionSupportBits( IConnection connection, byte portNumber, bool isVirtual, ushort instance )
      {
         var message = MessageReadOptionSupportBits(portNumber, isVirtual, instance);
         // The raw 64-bit value is cast directly to the StatusEventItemSupportBits flags.
         return DpiCommTranslator.InterpretUInt64Read(connection.SendSyncIfValid(message), connection)
                                 .To(n => (StatusEventItemSupportBits)n);
      }

      public static DpiMessage MessageReadOptionSupportBits( byte port, bool isVirtual, ushort instance )
      {
         var message = new DpiMessage
                       {
                          ServiceType = DpiService.DpiGet,
                          Path = DpiParsing.GetMessagePath(port, isVirtual),
                          ClassNumber = 53,
                          InstanceNumber = instance,
                          AttributeNumber = 3,
                       };
         message.Priority = MessagePriority.Low;
         return message;
      }

      #endregion

      #region Live Read Depth Of Queue

      private void InitializeDepthOfQueue( InitializationInformation initInfo, ushort instance, StatusEventDefinitionItemData itemData )
      {
         var response = ReadDepthOfQueue(initInfo.Connection, initInfo.Port, initInfo.IsVirtual, instance );
         initInfo.Token.ThrowIfEnding(response.Result);

         itemData.DepthOfQueue = response.Data;
         initInfo.UpdatedFromConnection = true;
      }

      public static Response<ushort> ReadDepthOfQueue( IConnection connection, byte portNumber, bool isVirtual, ushort instance )
      {
         var message = MessageReadDepthOfQueue(portNumber, isVirtual, instance);
         return DpiCommTranslator.InterpretUInt16Read(connection.SendSyncIfValid(message), connection);
      }

      public static DpiMessage MessageReadDepthOfQueue( byte port, bool isVirtual, ushort instance )
      {
         var message = new DpiMessage
                       {
                          ServiceType = DpiService.DpiGet,
                          Path = DpiParsing.GetMessagePath(port, isVirtual),
                          ClassNumber = 53,
                          InstanceNumber = instance,
                          AttributeNumber = 7,
                       };
         message.Priority = MessagePriority.Low;
         return message;
      }

      #endregion

      #region Live Read Parameter List

      private void InitializeParameterList( InitializationInformation initInfo, ushort instance, StatusEventDefinitionItemData itemData )
      {
         // A queue depth of 0 means no parameter list is requested, so ParameterList stays empty.
         if (itemData.DepthOfQueue == 0)
         {
            return;
         }
         var response = ReadParameterList(initInfo.Connection, initInfo.Port, initInfo.IsVirtual, instance);
         initInfo.Token.ThrowIfEnding(response.Result);

         itemData.ParameterList.AddRange(response.Data);
         initInfo.UpdatedFromConnection = true;
      }

      /// <summary>
      /// Expects the payload after the DPI status bytes to hold a ushort count followed by that
      /// many ushort parameters. It returns only the parameters, and it rejects odd, empty or
      /// miscounted payloads.
      /// </summary>
      public static Response<List<ushort>> ReadParameterList( IConnection connection, byte portNumber, bool isVirtual, ushort instance )
      {
         var message = MessageReadParameterList(portNumber, isVirtual, instance);
         var response = connection.SendSyncIfValid(message);

         int dpiStatusSize = 0;
         Result result = DpiCommTranslator.InterpretBaseDpi(response, ref dpiStatusSize, connection);
         if (!result.IsSuccess())
         {
            return new Response<List<ushort>>(result);
         }

         // packedBytes counts only the bytes after the status prefix, whose size InterpretBaseDpi
         // wrote into dpiStatusSize.
         var packedBytes = response.Data.Length - dpiStatusSize;
         if (Math2.IsOdd(packedBytes))
         {
            return new Response<List<ushort>>(new Result("data is not divisible by ushort", "Invalid response", $"Data is odd length\n{response.OriginalMessage}").AppendOriginalMessageToLog(message));
         }

         // Buffer.BlockCopy copies raw bytes, so the values take the machine's byte order.
         // Example: 6 bytes give [2, a, b]. data[0] is 2 and equals Length - 1, so [a, b] is
         // returned.
         var data = new ushort[packedBytes / sizeof(ushort)];
         Buffer.BlockCopy(response.Data, dpiStatusSize, data, 0, packedBytes);
         if (data.Length == 0) // number of parameters
         {
            return new Response<List<ushort>>(new Result("number of parameters is missing", "Invalid response", $"Number of parameters is missing\n{response.OriginalMessage}").AppendOriginalMessageToLog(message));
         }

         if (data[0] != data.Length - 1) // rest of parameter list
         {
            return new Response<List<ushort>>(new Result("wrong amount of data for parameter list", "Invalid response", $"Wrong amount of data for parameter list\n{response.OriginalMessage}").AppendOriginalMessageToLog(message));
         }

         // The leading count word is dropped, and the receive timestamp of the device response is
         // kept.
         return new Response<List<ushort>>(null, Result.GetSuccessResult(), new List<ushort>(data.Skip(1)), response.ReceiveTimeStamp);
      }

      public static DpiMessage MessageReadParameterList( byte port, bool isVirtual, ushort instance )
      {
         var message = new DpiMessage
                       {
                          ServiceType = DpiService.DpiGet,
                          Path = DpiParsing.GetMessagePath(port, isVirtual),
                          ClassNumber = 53,
                          InstanceNumber = instance,
                          AttributeNumber = 8,
                       };
         message.Priority = MessagePriority.Low;
         return message;
      }

      #endregion

      #region Live Read Status Support

      private void InitializeNumberOfStatusCodes( InitializationInformation initInfo, ushort instance, StatusEventDefinitionItemData itemData )
      {
         var response = ReadNumberOfStatusCodes(initInfo.Connection, initInfo.Port, initInfo.IsVirtual, instance);
         initInfo.Token.ThrowIfEnding(response.Result);

         // Only whether any status codes exist is stored, not the count itself.
         itemData.StatusSupported = response.Data > 0;
         initInfo.UpdatedFromConnection = true;
      }

      public static Response<ushort> ReadNumberOfStatusCodes( IConnection connection, byte portNumber, bool isVirtual, ushort instance )
      {
         var message = MessageReadNumberOfStatusCodes(portNumber, isVirtual, instance);
         return DpiCommTranslator.InterpretUInt16Read(connection.SendSyncIfValid(message), connection);
      }

      public static DpiMessage MessageReadNumberOfStatusCodes( byte port, bool isVirtual, ushort instance )
      {
         var message = new DpiMessage
                       {
                          ServiceType = DpiService.DpiGet,
                          Path = DpiParsing.GetMessagePath(port, isVirtual),
                          ClassNumber = 53,
                          InstanceNumber = instance,
                          AttributeNumber = 10,
                       };
         message.Priority = MessagePriority.Low;
         return message;
      }

      /// <summary>
      /// Reads the event count, then requests the codes in segments of up to 48 values. All segment
      /// requests are sent as one batch, and each code is appended modulo 1000 to EventCodes in
      /// segment order.
      /// </summary>
      private void InitializeEventCodeList( TaskToken token, InitializationInformation initInfo, ushort instance, StatusEventDefinitionItemData itemData )
      {
         var eventCount = ReadNumberOfEventCodes(initInfo.Connection, initInfo.Port, initInfo.IsVirtual, instance).GetIfValid(token);

         const int valuesPerInterval = 48;
         var messageBuild = new List<Tuple<OnlineMessage, string, object>>();

         byte segment = 0;
         // One request is sent for each started block of 48 codes. A count of 100 gives loop
         // values 0, 48 and 96, so segments 0, 1 and 2 are requested. A count of 0 sends no
         // requests.
         for ( ushort valuesInLastInterval = 0; valuesInLastInterval < eventCount; valuesInLastInterval += valuesPerInterval )
         {
            var message = MessageReadEventCodeList(initInfo.Port, initInfo.IsVirtual, instance, segment);
            segment++;

            messageBuild.Add(new Tuple<OnlineMessage, string, object>(message, null, null));
         }

         var responses = initInfo.Connection.SendMultipleMessages(token, messageBuild);

         for (int i = 0; i < responses.Count; i++)
         {
            var response = responses[i];
            // This is the number of codes expected in this segment. For 100 codes it is min(100,
            // 48) = 48, then 48, then min(4, 48) = 4.
            int responseIndexCount = Math.Min(eventCount - (i * valuesPerInterval), valuesPerInterval);

            int dpiSkip = 0;
            // dpiSkip receives the size of the status prefix, so the copy starts after it. The
            // size check then confirms that the response holds every expected code before copying.
            DpiCommTranslator.InterpretBaseDpi(response, ref dpiSkip, initInfo.Connection).ThrowIfEnding(token);

            DpiParsing.VerifyMinSize(response.Data, dpiSkip, responseIndexCount * sizeof(ushort)).AppendOriginalMessageToLog(response.OriginalMessage).ThrowIfEnding(token);
            var values = new ushort[responseIndexCount];
            Buffer.BlockCopy(response.Data, dpiSkip, values, 0, responseIndexCount * sizeof(ushort));
            foreach ( ushort value in values )
            {
               // Only the last three decimal digits are kept; for example, 2034 is stored as 34.
               itemData.EventCodes.Add((ushort)(value % 1000));
            }
         }
         initInfo.UpdatedFromConnection = true;
      }

      private static Response<ushort> ReadNumberOfEventCodes( IConnection connection, byte portNumber, bool virtualPort, ushort instance )
      {
         var message = MessageReadNumberOfEventCodes(portNumber, virtualPort, instance);
         return DpiCommTranslator.InterpretUInt16Read(connection.SendSyncIfValid(message), connection);
      }
      
      public static DpiMessage MessageReadNumberOfEventCodes( byte port, bool isVirtual, ushort instance )
      {
         var message = new DpiMessage
                       {
                          ServiceType = DpiService.DpiGet,
                          Path = DpiParsing.GetMessagePath(port, isVirtual),
                          ClassNumber = 53,
                          InstanceNumber = instance,
                          AttributeNumber = 11,
                       };
         message.Priority = MessagePriority.Low;
         return message;
      }

      public static DpiMessage MessageReadEventCodeList( byte port, bool isVirtual, ushort instance, ushort index )
      {
         var message = new DpiMessage
                       {
                          ServiceType = DpiService.DpiGet,
                          Path = DpiParsing.GetMessagePath(port, isVirtual),
                          ClassNumber = 53,
                          InstanceNumber = instance,
                          AttributeNumber = 13,
                       };
         message.Priority = MessagePriority.Low;

         // The segment number goes in ServiceData, while the instance number selects the
         // definition item.
         message.ServiceData = index.GetBytes();
         return message;
      }
      #endregion

      #region Adapter Interface Implementation
      /// <summary>
      /// Returns a new, empty StatusEventDefinitionData record.
      /// </summary>
      public RecordInfo CreateEmptyData()
      {
         return new StatusEventDefinitionData();
      }

      /// <summary>
      /// Stores the record on the target. Either cast throws InvalidCastException if the types do
      /// not match.
      /// </summary>
      public void SetData( RecordInfo databaseData, IDataManager target )
      {
         ((IDpiStatusEventClass)target).DefinitionData = (StatusEventDefinitionData)databaseData;
      }
      #endregion
   }
}
