/*
 * Reads and writes a DPI device's config data as numbered 66-byte blocks: a 2-byte block number
 * followed by 64 data bytes. Every request targets class 30 on the owner's port, with the
 * attribute number choosing the operation. A read first fetches the block count with attribute 3,
 * then sends one attribute 5 get per block in a single batch and parses each reply. A write sends
 * one set per block and compares the attribute 4 count read before and after. Read and Write take
 * their port, instance and descriptor from Owner, and BeginRead and BeginWrite run them as long
 * tasks that report through a callback.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace LORLEVEX.Model.DPI.Config
{
    /// <summary>
    /// Adapter for the DPI device's config blocks
    /// </summary>
    public class ConfigBlockDpiAdapter : ILongReadable, ILongWritable<DpiConfigBlockData>
    {
        /// <summary>
        /// The owner
        /// </summary>
        public IDpiConfigLoadValue Owner { get; private set; }

        /// <summary>
        /// The connection
        /// </summary>
        public IConnection Connection { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigBlockDpiAdapter" /> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public ConfigBlockDpiAdapter(IDpiConfigLoadValue owner)
        {
            Owner = owner;
            // Connection is taken from the owner's manager once, here, so later changes to the
            // manager's connection are not seen by this adapter.
            Connection = owner.Manager.Connection;
        }

        /// <summary>
        /// Parses the config block data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="startIndex">The start index.</param>
        /// <returns>Response&lt;DpiConfigBlock&gt;.</returns>
        public static Response<DpiConfigBlock> TryParseConfigBlockData(byte[] data, ref int startIndex)
        {
            // A block needs 66 bytes from startIndex. With startIndex 4, data must be at least 70
            // bytes long, and a successful parse leaves startIndex at 70.
            const int NumBlockBytes = 2 + 64;
            if(data.Length < startIndex + NumBlockBytes)
            {
                // On failure startIndex is left unchanged, so the caller's index still points at
                // the start of the block.
                return new Response<DpiConfigBlock>(new Result("data length must be long enough to get block data"));
            }

            // BitConverter reads in the platform's byte order, and GetConfigBlockBytesToWrite
            // writes the number back the same way, so the two stay symmetric.
            ushort blockNumber = BitConverter.ToUInt16(data, startIndex);
            startIndex += 2;
            DpiConfigBlock block = new DpiConfigBlock(blockNumber, data.GetSubList(startIndex, 64));
            startIndex += 64;
            // DateTime.MinValue stands as the timestamp because the parse only decodes bytes; Read
            // stamps the assembled data itself when it hands it to the owner.
            return new Response<DpiConfigBlock>(block, DateTime.MinValue);
        }

        /// <summary>
        /// Produces the block number as 2 bytes, then the block's Data unchanged, which is the same
        /// layout TryParseConfigBlockData expects. The capacity of 66 matches a 64-byte block, and
        /// the list still grows if Data is longer.
        /// </summary>
        public static byte[] GetConfigBlockBytesToWrite(DpiConfigBlock block)
        {
            List<byte> bytes = new List<byte>(66);
            bytes.AddRange(BitConverter.GetBytes(block.BlockNumber));
            bytes.AddRange(block.Data);
            return bytes.ToArray();
        }

        /// <summary>
        /// Reads config blocks.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="portNumber">The port number.</param>
        /// <param name="virtualPort">if set to <c>true</c> [virtual port].</param>
        /// <param name="instance">The instance.</param>
        /// <param name="numberOfBlocks">The number of blocks.</param>
        /// <returns>DpiConfigBlockData.</returns>
        public static DpiConfigBlockData ReadBlocks(TaskToken token, IConnection connection, byte portNumber, bool virtualPort,
            ushort instance, ushort numberOfBlocks)
        {
            // Each entry holds the request, its progress text and the connection, which
            // SendMultipleMessages passes back to the parser as cnctn. With numberOfBlocks 0 the
            // batch is empty.
            var messages = new List<Tuple<OnlineMessage, string, object>>();
            for(ushort i = 0; i < numberOfBlocks; i++)
            {
                string progressItem;
                // Instance 1 gets a progress string without the instance number. Any other
                // instance also shows it, for example instance 3, block 2 fills both values.
                if(instance == 1)
                {
                    progressItem = string.Format(CultureInfo.CurrentCulture, Properties.Resources.ReadingConfigBlock1, i);
                } else
                {
                    progressItem = string.Format(CultureInfo.CurrentCulture, Properties.Resources.ReadingConfigBlockX, instance, i);
                }

                Tuple<OnlineMessage, string, object> tuple = new Tuple<OnlineMessage, string, object>(MessageReadConfigBlock(portNumber, virtualPort, instance, i), progressItem, connection);
                messages.Add(tuple);
            }

            DpiConfigBlockData blocks = new DpiConfigBlockData(
                connection.SendMultipleMessages<DpiConfigBlock>(token, messages,
                                                                (rsp, cnctn) =>
                {
                    // The base DPI reply is interpreted first and advances index past it, so the
                    // block parse starts right after that part. Reversing these steps would parse
                    // the wrong bytes.
                    int index = 0;
                    Result result = DpiCommTranslator.InterpretBaseDpi(rsp, ref index, (IConnection)cnctn);
                    if(!result.IsSuccess())
                    {
                        return new Response<DpiConfigBlock>(result);
                    }

                    // The raw reply is attached to the parse result's log so a malformed block can
                    // be traced back to what the device sent.
                    return TryParseConfigBlockData(rsp.Data, ref index).AppendOriginalMessageToLog(rsp.OriginalMessage);
                })
            );

            return blocks;
        }

        /// <summary>
        /// Writes the blocks.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="portNumber">The port number.</param>
        /// <param name="virtualPort">if set to <c>true</c> [virtual port].</param>
        /// <param name="instance">The instance.</param>
        /// <param name="instanceDescriptor">The instance descriptor.</param>
        /// <param name="toWrite">To write.</param>
        public static void WriteBlocks(TaskToken token, IConnection connection, byte portNumber, bool virtualPort, ushort instance, DpiConfigInstanceDescriptor instanceDescriptor, DpiConfigBlockData toWrite)
        {
            Guard.ArgumentNotNull(toWrite, nameof(toWrite));
            IReadOnlyList<DpiConfigBlock> subListToWrite = toWrite.Blocks;
            // Without the StorageInstance flag, the first two blocks are dropped and the rest are
            // written. For example, 5 blocks become 3, the ones at original positions 2, 3 and 4.
            if(!instanceDescriptor.HasFlag(DpiConfigInstanceDescriptor.StorageInstance))
            {
                subListToWrite = subListToWrite.Skip(2).ToList();
            }

            // An empty list returns before any message is sent, so the error count is not read
            // either.
            if(!subListToWrite.Any())
            {
                return;
            }

            // The error count is read before any block is sent, so it works as the baseline for
            // the check after the loop.
            ushort errorCountBeforWrite = ReadErrorCount(connection, portNumber, virtualPort, instance).GetIfValid(token);

            for(int number = 0; number < subListToWrite.Count; number++)
            {
                if(instance == 1)
                {
                    // The progress fraction runs 0, 1/3, 2/3 for three blocks. The label uses the
                    // position in the trimmed list, not the block's own BlockNumber.
                    token.Progress.Report(1.0 * number / subListToWrite.Count, string.Format(CultureInfo.CurrentCulture, Properties.Resources.WritingConfigBlock1, number));
                } else
                {
                    token.Progress.Report(1.0 * number / subListToWrite.Count, string.Format(CultureInfo.CurrentCulture, Properties.Resources.WritingConfigBlockX, instance, number));
                }

                var response = connection.SendSyncIfValid(MessageWriteConfigBlock(portNumber, virtualPort, instance, subListToWrite[number]));
                // Each write response is checked before the next block is sent, so a failure stops
                // the sequence partway through.
                token.ThrowIfEnding(response.Result);
            }

            ushort errorCountAfterWrite = ReadErrorCount(connection, portNumber, virtualPort, instance).GetIfValid(token);

            // Any change in the count between the two reads is handed to token.ThrowIfEnding as a
            // failed result with a user-facing header and message, even when every single write
            // reported success.
            if (errorCountBeforWrite != errorCountAfterWrite)
            {
                var result = new Result("the config block error count changed during download",
                                        Properties.Resources.CfgErrorCountDiffWrite_Header,
                                        Properties.Resources.CfgErrorCountDiffWrite_Message);
                token.ThrowIfEnding(result);
            }
        }

        /// <summary>
        /// Messages the read configuration block.
        /// </summary>
        /// <param name="portNumber">The port number.</param>
        /// <param name="virtualPort">if set to <c>true</c> [virtual port].</param>
        /// <param name="instance">The instance.</param>
        /// <param name="block">The block.</param>
        /// <returns></returns>
        public static DpiMessage MessageReadConfigBlock(byte portNumber, bool virtualPort, ushort instance, ushort block)
        {
            DpiMessage message = new DpiMessage
                                 {
                                     ServiceType = DpiService.DpiGet,
                                     Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                                     ClassNumber = 30,
                                     InstanceNumber = instance,
                                     AttributeNumber = 5,
                                     ServiceData = BitConverter.GetBytes(block),
                                     Priority = MessagePriority.Low
                                 };
            return message;
        }

        /// <summary>
        /// Messages the write configuration block.
        /// </summary>
        /// <param name="portNumber">The port number.</param>
        /// <param name="virtualPort">if set to <c>true</c> [virtual port].</param>
        /// <param name="instance">The instance.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public static DpiMessage MessageWriteConfigBlock(byte portNumber, bool virtualPort, ushort instance, DpiConfigBlock data)
        {
            // Reuses the read message's path, class, instance and attribute. The dummy block 0 in
            // its ServiceData is then replaced by the full 66-byte block, and priority and service
            // are switched to a critical set.
            DpiMessage message = MessageReadConfigBlock(portNumber, virtualPort, instance, 0);
            message.Priority = MessagePriority.Critical;
            message.ServiceType = DpiService.DpiSet;
            message.ServiceData = GetConfigBlockBytesToWrite(data);
            return message;
        }

        /// <summary>
        /// Reads the number of blocks for the config data instance
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="portNumber"></param>
        /// <param name="virtualPort"></param>
        /// <param name="instance"></param>
        /// <returns></returns>
        public static Response<ushort> ReadNumberOfBlocks(IConnection connection, byte portNumber, bool virtualPort, ushort instance)
        {

            var message = MessageReadNumberOfBlocks(portNumber, virtualPort, instance);
            // Sends synchronously and decodes a 16-bit value; Read and GetCopycatUploadRatios use
            // this count to size their block reads.
            Response<ushort> retVal = DpiCommTranslator.InterpretUInt16Read(connection.SendSyncIfValid(message), connection);
            return retVal;
        }

        /// <summary>
        /// Messages the read number of blocks.
        /// </summary>
        /// <param name="portNumber">The port number.</param>
        /// <param name="virtualPort">if set to <c>true</c> [virtual port].</param>
        /// <param name="instance">The instance.</param>
        /// <returns></returns>
        public static DpiMessage MessageReadNumberOfBlocks(byte portNumber, bool virtualPort, ushort instance)
        {
            DpiMessage message = new DpiMessage
                                 {
                                     ServiceType = DpiService.DpiGet,
                                     Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                                     ClassNumber = 30,
                                     InstanceNumber = instance,
                                     AttributeNumber = 3,
                                     Priority = MessagePriority.Low
                                 };
            return message;
        }

        /// <summary>
        /// Reads the error count.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="portNumber">The port number.</param>
        /// <param name="virtualPort">if set to <c>true</c> [virtual port].</param>
        /// <param name="instance">The instance.</param>
        /// <returns></returns>
        private static Response<ushort> ReadErrorCount(IConnection connection, byte portNumber, bool virtualPort, ushort instance)
        {
            var message = MessageReadErrorCount(portNumber, virtualPort, instance);
            Response<ushort> retVal = DpiCommTranslator.InterpretUInt16Read(connection.SendSyncIfValid(message), connection);
            return retVal;
        }

        /// <summary>
        /// Messages the read error count.
        /// </summary>
        /// <param name="portNumber">The port number.</param>
        /// <param name="virtualPort">if set to <c>true</c> [virtual port].</param>
        /// <param name="instance">The instance.</param>
        /// <returns></returns>
        public static DpiMessage MessageReadErrorCount(byte portNumber, bool virtualPort, ushort instance)
        {
            DpiMessage message = new DpiMessage
                                 {
                                     ServiceType = DpiService.DpiGet,
                                     Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                                     ClassNumber = 30,
                                     InstanceNumber = instance,
                                     AttributeNumber = 4,
                                     Priority = MessagePriority.Low
                                 };
            return message;
        }

        /// <summary>
        /// Reads the data.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="updater">The updater.</param>
        public void Read(TaskToken token, UpdatedDataSet updater)
        {
            byte por = Owner.Manager.PortNumber;
            bool virtualPort = Owner.Manager.IsVirtualDevice;
            ushort instanceNumber = Owner.ConfigItem.Instance;


            // The block count must be known before ReadBlocks, because it sets how many get
            // messages are built; GetIfValid passes the response through the token before its
            // value is used.
            ushort numberOfBlocks = ReadNumberOfBlocks(Connection, por, virtualPort, instanceNumber).GetIfValid(token);
            var blocks = ReadBlocks(token, Connection, por, virtualPort, instanceNumber, numberOfBlocks);
            // The blocks are stored with the current UTC time and reported through updater.
            Owner.SetData(blocks, DateTime.UtcNow, updater);
        }

        public uint MessageRatio { get { return 8; } }

        public async void BeginRead(UpdatedDataSet updater, object userToken, Action<Response<UpdatedDataSet>> callback)
        {
            Guard.ArgumentNotNull(updater, nameof(updater));
            Guard.ArgumentNotNull(callback, nameof(callback));
            // The token is disposed only after the callback has returned, so the callback runs
            // while the token is still alive.
            using(TaskToken token = new TaskToken())
            {
                // The long task's outcome is turned into a Result. The same updater is passed to
                // Read and then returned in the callback's response.
                Result result = await LongTask.AsResult(LongTask.StartAction<UpdatedDataSet>(Read, token, updater), false);
                callback(new Response<UpdatedDataSet>(userToken, result, updater, DateTime.UtcNow));
            }
        }

        public void Write(TaskToken token, DpiConfigBlockData value)
        {
            WriteBlocks(token, Connection, Owner.Manager.PortNumber, Owner.Manager.IsVirtualDevice, Owner.ConfigItem.Instance, Owner.ConfigItem.Descriptor, value);
        }

        public async void BeginWrite(DpiConfigBlockData value, object userToken, Action<Response> callback)
        {
            Guard.ArgumentNotNull(callback, nameof(callback));
            using(TaskToken token = new TaskToken())
            {
                // value is not checked here; WriteBlocks guards it inside the long task, so a null
                // shows up as the callback's result.
                Result result = await LongTask.AsResult(LongTask.StartAction<DpiConfigBlockData>(Write, token, value), false);
                callback(new Response(userToken, result, DateTime.UtcNow));
            }
        }
    }
}
