/*
 * Reads the to-net datalink values of a DPI device as a read-only list of 16-bit words, requested
 * block by block with up to 16 words per block. InitRead supplies the block 0 request to the base
 * translator. InterpretRead parses that reply, then keeps sending synchronous requests for the
 * next block numbers until the manager's datalink count is reached. Each reply passes the common
 * DPI base check before TryParseData copies its payload, and the first failure aborts the read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.Model.DPI.Parameters
{


    /// <summary>
    /// An adapter for reading the value of a <see cref="DpiItem{T}"/> using DPI service 0x62.
    /// </summary>
    public class ParametersDatalinksToNetDpiAdapter : ItemTranslator<ReadOnlyCollection<UInt16>>
    {

        public ParametersDatalinksToNetDpiAdapter(IDpiDatalinksToNetValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        /// <summary>
        /// Takes the port number and virtual-device flag from the owner's manager and delegates to
        /// the overload below.
        /// </summary>
        public static DpiMessage GetReadMessage(IDpiDatalinksToNetValue src, ushort blockIndex)
        {
            byte portNumber = src.Manager.Port.Number;
            bool isVirtual = src.Manager.IsVirtualDevice;
            return GetReadMessage(portNumber, isVirtual, blockIndex);
        }

        /// <summary>
        /// Builds a DPI get for class 0x03, instance 0, attribute 0x12, with the block number as
        /// two host-order bytes from BitConverter (block 1 is 01 00 on a little-endian machine).
        /// </summary>
        public static DpiMessage GetReadMessage(byte portNumber, bool isVirtual, ushort blockIndex)
        {
            DpiMessage message = new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x03,
                InstanceNumber = 0,
                AttributeNumber = 0x12,
                ServiceData = BitConverter.GetBytes(blockIndex),
            };
            message.Priority = MessagePriority.Normal;
            return message;
        }

        public static Result TryParseData(byte[] data, ushort numberOfDatalinks, ref int startIndex, out UInt16[] value)
        {
            value = null;
            // Two bytes per datalink; giving the same size as minimum and maximum makes 5
            // datalinks require a 10-byte payload.
            int numBytes = numberOfDatalinks * 2;
            var error = DpiParsing.VerifyMinMaxSize(data, startIndex, numBytes, numBytes);
            if (error.IsSuccess())
            {
                value = new UInt16[numberOfDatalinks];
                // BlockCopy moves raw bytes, so word byte order is the host's; the caller's index
                // moves past the payload only when the size check succeeds.
                Buffer.BlockCopy(data, startIndex, value, 0, numBytes);
                startIndex += numBytes;
            }

            return error;
        }

        protected override OnlineMessage InitRead(out Object translatorToken)
        {
            translatorToken = null;
            // Reading begins at block 0; the token stays null and InterpretRead ignores it.
            return GetReadMessage((IDpiDatalinksToNetValue)Owner, 0);
        }

        protected override Result InterpretRead(OnlineResponseMessage response, Object translatorToken,
                                                out ReadOnlyCollection<UInt16> value)
        {
            value = null;
            Result result;
            ushort[] currentBlock;
            List<UInt16> buffer = new List<ushort>();
            IDpiDatalinksToNetValue owner = (IDpiDatalinksToNetValue)Owner;

            // Example: with 20 datalinks, block 0 gives 16 values and the count becomes 16. Block
            // 1 asks for Math.Min(4, 16) = 4, and the count becomes 32, so the loop stops with 20
            // values. With 0 datalinks only the first reply is parsed, for zero values.
            ushort totalNumDatalinks = owner.Manager.NumberSiDatalinks;
            int currentDatalink = 0;

            result = SingleReadInterpret(response, (UInt16)Math.Min(totalNumDatalinks - currentDatalink, 16), out currentBlock);

            if (!result.IsSuccess())
            {
                return result;
            }

            buffer.AddRange(currentBlock);
            currentDatalink += 16;

            ushort blockIndex = 0;
            // Each further block is sent synchronously; a failure returns at once with value still
            // null, discarding the blocks already read.
            while (currentDatalink < totalNumDatalinks)
            {
                blockIndex++;
                response = Connection.SendSyncIfValid(GetReadMessage(owner, blockIndex));
                result = SingleReadInterpret(response, (UInt16)Math.Min(totalNumDatalinks - currentDatalink, 16), out currentBlock);
                if (!result.IsSuccess())
                {
                    return result;
                }

                buffer.AddRange(currentBlock);
                currentDatalink += 16;
            }

            value = new ReadOnlyCollection<ushort>(buffer);

            return Result.GetSuccessResult();
        }

        private Result SingleReadInterpret(OnlineResponseMessage response,
                    ushort numberOfDatalinks, out UInt16[] value)
        {
            // A failing base interpretation leaves this zero-filled array as the output; a failing
            // parse leaves null instead.
            value = new ushort[numberOfDatalinks];
            Result result;
            int startIndex = 0;
            // The base interpretation moves startIndex by reference, and payload parsing begins
            // there.
            result = DpiCommTranslator.InterpretBaseDpi(response, ref startIndex, Connection);
            if (result.IsSuccess())
            {
                result = TryParseData(response.Data, numberOfDatalinks, ref startIndex, out value);
            }

            // An error result is given the original message for logging and the owner's read-error
            // header.
            if (result.IsError())
            {
                result.AppendOriginalMessageToLog(response.OriginalMessage);
                result.Header = ((IChangingData)Owner).ErrorReadingHeader();
            }

            return result;
        }
    }
}
