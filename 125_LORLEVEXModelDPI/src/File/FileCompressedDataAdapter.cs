/*
 * Reads a file's compressed contents from the device in blocks and gives them to the owner as one
 * read-only stream. Read first gets the block count through FileDefinitionDpiAdapter. ReadData
 * then queues one read message per block and sends them together, and each reply is unpacked by
 * TryParseData into the bytes after the base DPI part. The blocks are appended in list order to a
 * ChunkedMemoryStream, which is rewound and passed to the owner with the current UTC time.
 * BeginRead runs Read as a long task and reports the outcome through a callback.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.Properties;
using System;
using System.Collections.Generic;

namespace LORLEVEX.Model.DPI.File
{
    public class FileCompressedDataAdapter : ILongReadable
    {
        public IDpiFileCompressedData Owner
        {
            get;
            private set;
        }

        public IConnection Connection
        {
            get;
            private set;
        }

        public FileCompressedDataAdapter(IDpiFileCompressedData owner, IConnection commConnection)
        {
            this.Owner = owner;
            this.Connection = commConnection;
        }

        /// <summary>
        /// One message is built for each block index from 0 to numberOfBlocks - 1. Each tuple also
        /// carries a progress text and the index itself as its user object. The index is narrowed
        /// to ushort with unchecked, so index 65536 would be sent as 0.
        /// </summary>
        public static List<byte[]> ReadData(TaskToken token, IConnection connection, byte portNumber, bool isVirtual, ushort instance, uint numberOfBlocks)
        {
            var messages = new List<Tuple<OnlineMessage, String, Object>>();

            for (int i = 0; i < numberOfBlocks; i++)
            {
                DpiMessage message = FileDefinitionDpiAdapter.MessageReadData(
                                         portNumber,
                                         isVirtual,
                                         instance,
                                         unchecked((ushort)i));
                // The progress text is 1-based: block index 0 is reported as block 1.
                String progressReport = String.Format(
                                                       System.Globalization.CultureInfo.CurrentCulture,
                                                       LORLEVEX.Model.DPI.Properties.Resources.ReadingFileDataBlock,
                                                       i + 1);
                messages.Add(new Tuple<OnlineMessage, string, object>(message, progressReport, i));
            }

            // For each reply, the handler runs InterpretBaseDpi, which advances startIndex past
            // the base DPI part. It then copies the rest of the reply as the block's bytes and
            // returns them with the reply's receive time stamp.
            return TranslatorExtensions.SendMultipleMessages(
                                                              connection,
                                                              token,
                                                              messages,
                                                              ((responseMessage, myToken) =>
                                                               {
                                                                   Byte[] value = null;
                                            
                                                                   var startIndex = 0;
                                                                   Result innerResult = DpiCommTranslator.InterpretBaseDpi(
                                                                       responseMessage,
                                                                       ref startIndex,
                                                                       connection);

                                                                   // A failed base interpretation returns a response
                                                                   // that carries only the failure, so no payload is
                                                                   // copied for that block.
                                                                   if (!innerResult.IsSuccess())
                                                                   {
                                                                       return new Response<byte[]>(innerResult);
                                                                   }

                                                                   innerResult = TryParseData(responseMessage.Data,
                                                                                             ref startIndex,
                                                                                             out value);
                                                                   // The original message text is appended to the parse
                                                                   // result's log before the response is built.
                                                                   MessageHelper.AppendOriginalMessageToLog(innerResult, responseMessage.OriginalMessage);

                                                                   return new Response<byte[]>(null, innerResult, value, responseMessage.ReceiveTimeStamp);
                                                               }));
        }

        /// <summary>
        /// Copies everything from startIndex to the end of data and always reports success. With a
        /// data length of 10 and a startIndex of 4, the value holds 6 bytes; when startIndex equals
        /// the length, it is an empty array. startIndex itself is not advanced.
        /// </summary>
        public static Result TryParseData(Byte[] data, ref int startIndex, out byte[] value)
        {
            value = null;
            int count = data.Length - startIndex;
            value = new byte[count];
            Array.Copy(data, startIndex, value, 0, count);

            return Result.GetSuccessResult();
        }

        #region ILongReadable Members

        /// <summary>
        /// A fixed ratio of 40, reported through ILongReadable.
        /// </summary>
        public UInt32 MessageRatio
        {
            get
            {
                return 40;
            }
        }

        public void Read(TaskToken token, UpdatedDataSet updater)
        {
            IDpiFileClass fileDevice = this.Owner.Manager;
            var portNumber = ((IStdDriveModuleData)fileDevice).PortNumber;
            var isVirtual = ((IDpiModuleData)fileDevice).IsVirtualDevice;
            var instance = this.Owner.Owner.Instance;

            // The block count must be known before any block is requested. It is taken out of its
            // response through GetIfValid with the same task token used for the block reads.
            UInt32 numberOfBlocks = FileDefinitionDpiAdapter.ReadDataCompressedSize(
                                this.Connection,
                                portNumber,
                                isVirtual,
                                instance).GetIfValid(token);
            List<Byte[]> fileList = FileCompressedDataAdapter.ReadData(
                                    token,
                                    this.Connection,
                                    portNumber,
                                    isVirtual,
                                    instance,
                                    numberOfBlocks);
            // Blocks are written back to back with nothing between them. Position is then reset to
            // 0 so the read-only view handed to the owner starts at the first byte.
            var memoryStream = new ChunkedMemoryStream();
            foreach (byte[] data in fileList)
            {
                memoryStream.Write(data, 0, data.Length);
            }

            memoryStream.Position = 0;

            Owner.SetData(memoryStream.AsReadOnly(), DateTime.UtcNow, updater);
        }

        /// <summary>
        /// Because this is async void, the callback is the only way the outcome returns. Null
        /// updater or callback is rejected by the guards before the task starts, and the token is
        /// disposed only after the callback has run.
        /// </summary>
        public async void BeginRead(UpdatedDataSet updater, Object userToken, Action<Response<UpdatedDataSet>> callback)
        {
            Guard.ArgumentNotNull(updater, "updater");
            Guard.ArgumentNotNull(callback, "callback");

            using (var token = new TaskToken())
            {
                // AsResult(false) gives the task's outcome as a result, and that result is placed
                // in the response together with the unchanged updater.
                var result = await LongTask.StartAction(this.Read, token, updater).AsResult(false);
                callback(new Response<UpdatedDataSet>(userToken, result, updater, DateTime.UtcNow));
            };
        }

        #endregion ILongReadable Members
    }
}
