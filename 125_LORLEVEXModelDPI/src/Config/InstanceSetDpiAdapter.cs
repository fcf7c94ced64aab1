/*
 * Reads a device's config instance list over DPI and feeds the result into the config class's live
 * data. Read first fetches the instance count, then batches a descriptor read and a name read for
 * each instance from 2 upward. It pairs the responses back up and keeps instance 1 and any
 * unchanged block data from the current live data. It then hands everything to SetLiveData, which
 * reuses or rebuilds the items. BeginRead runs Read in the background and reports through a
 * callback. The static helpers build or send the individual class-30 messages.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using System.Diagnostics.Contracts;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.Config
{
    public class InstanceSetDpiAdapter : ILongReadable
    {
        /// <summary>
        /// Names are read as fixed-length strings of this size.
        /// </summary>
        private const int s_NameLength = 16;
        private readonly IConnection m_connection;
        private readonly IDpiConfigClass m_owner;

        public InstanceSetDpiAdapter(IDpiConfigClass owner)
        {
            m_owner = owner;
            m_connection = owner.Connection;
        }

        public void Read(TaskToken token, UpdatedDataSet updater)
        {
            var portNumber = m_owner.PortNumber;
            var virtualPort = m_owner.IsVirtualDevice;
            // The count is read with a single synchronous message before the batch, because it
            // decides how many messages the batch contains.
            var numberOfInstances = ReadNumberOfInstances(m_connection, portNumber, virtualPort).GetIfValid(token);
            var messages = new List<Tuple<OnlineMessage, string, object>>();
            // Instance 1 is not queried; its entry is copied from the existing live data. For
            // example, a count of 3 queues descriptor 2, name 2, descriptor 3 and name 3. A count
            // of 0 or 1 queues nothing.
            for (ushort instance = 2; instance <= numberOfInstances; instance++)
            {
                messages.Add(new Tuple<OnlineMessage, string, object>(
                                 MessageReadConfigurationDescriptor(portNumber, virtualPort,
                                                                    instance), string.Empty,
                                 default(object)));
                messages.Add(new Tuple<OnlineMessage, string, object>(
                                 MessageReadName(portNumber, virtualPort,
                                                 instance), string.Empty,
                                 default(object)));
            }
            var responses = m_connection.SendMultipleMessages(token, messages);
            var originalData = m_owner.GetLiveData(RecordTypes.AllLiveData, GetLiveDataOptions.None);
            var newLiveData = new ConfigLiveData();
            // Item 0 is taken unchanged from the current live data, so instance 1 keeps its
            // descriptor, name and data.
            newLiveData.ItemData.Add(originalData.ItemData[0]);
            // Position in both the new and the original item lists. It starts at 1 because item 0
            // was already copied, so it stays one ahead of pos / 2.
            var i = 1;
            // Responses are consumed in pairs in queue order: pos holds the descriptor and pos + 1
            // holds the name.
            for (var pos = 0; pos < responses.Count; pos += 2)
            {
                var portResponse = (DpiConfigInstanceDescriptor)DpiCommTranslator.InterpretUInt32Read(responses[pos], m_connection).GetIfValid(token);
                var nameResponse = DpiCommTranslator.InterpretStringRead(responses[pos + 1], m_connection, s_NameLength).GetIfValid(token);
                var data = new ConfigLiveItemData();
                data.Descriptor = portResponse;
                data.Name = nameResponse;
                // Old block data is carried over only when the original item at the same position
                // has the same descriptor and name. Otherwise Data keeps whatever a new
                // ConfigLiveItemData starts with.
                if (originalData.ItemData.Count > i)
                {
                    var originalItem = originalData.ItemData[i];
                    if (originalItem.Descriptor == data.Descriptor && originalItem.Name == data.Name)
                    {
                        data.Data = originalItem.Data;
                    }
                }
                newLiveData.ItemData.Add(data);
                i++;
            }
            newLiveData.RecordType = RecordTypes.AllLiveData;
            newLiveData.Version = DpiModuleData.Version1;
            // The options are None, so empty data is not skipped. The items are then matched by
            // position against the current list.
            m_owner.SetLiveData(newLiveData, SetLiveDataOptions.None, DateTime.UtcNow, updater);
        }

        [Pure]
        public uint MessageRatio
        {
            [DebuggerStepThrough]
            get
            {
                return 5;
            }
        }

        /// <summary>
        /// Runs Read as a long task with a fresh token and turns its outcome into a Result. It then
        /// invokes the callback with userToken, that result, the updater and the completion time,
        /// and disposes the token after the callback returns.
        /// </summary>
        public async void BeginRead(UpdatedDataSet updater, object userToken, Action<Response<UpdatedDataSet>> callback)
        {
            Guard.ArgumentNotNull(callback, nameof(callback));
            using (var task = new TaskToken())
            {
                Result result = await LongTask.StartAction(this.Read, task, updater).AsResult(false);
                callback(new Response<UpdatedDataSet>(userToken, result, updater, DateTime.UtcNow));
            }
        }

        [Pure]
        public static Response<ushort> ReadNumberOfInstances(IConnection connection, byte portNumber, bool virtualPort)
        {
            // Sends the count request synchronously and interprets the reply as a 16-bit value.
            return DpiCommTranslator.InterpretUInt16Read(connection.SendSyncIfValid(MessageReadNumberOfInstances(portNumber, virtualPort)), connection);
        }

        [Pure]
        public static DpiMessage MessageReadNumberOfInstances(byte portNumber, bool virtualPort)
        {
            // Same class and attribute as the descriptor read; instance 0 instead of a real
            // instance number selects the count.
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 30,
                InstanceNumber = 0,
                AttributeNumber = 2,
                Priority = MessagePriority.Low
            };
        }

        [Pure]
        public static Response<string> ReadName(IConnection connection, byte portNumber, bool virtualPort,
                                                ushort instance)
        {
            // Sends the name request synchronously and decodes a string of s_NameLength
            // characters.
            return DpiCommTranslator.InterpretStringRead(connection.SendSyncIfValid(MessageReadName(portNumber, virtualPort, instance)), connection, s_NameLength);
        }

        public static DpiMessage MessageReadName(byte portNumber, bool virtualPort, ushort instance)
        {
            // Attribute 1 of the given instance holds its name.
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 30,
                InstanceNumber = instance,
                AttributeNumber = 1,
                Priority = MessagePriority.Low
            };
        }

        [Pure]
        public static Response<DpiConfigInstanceDescriptor> ReadConfigurationDescriptor(IConnection connection, byte portNumber, bool virtualPort,
                                                                                        ushort instance)
        {
          // Decodes the reply as a 32-bit value and casts it to the instance descriptor flags.
          return DpiCommTranslator.InterpretUInt32Read(connection.SendSyncIfValid(MessageReadConfigurationDescriptor(portNumber, virtualPort, instance)), connection).To(_ => (DpiConfigInstanceDescriptor)_);
        }

        public static DpiMessage MessageReadConfigurationDescriptor(byte portNumber, bool virtualPort, ushort instance)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 30,
                InstanceNumber = instance,
                AttributeNumber = 2,
                Priority = MessagePriority.Low
            };
        }
    }
}
