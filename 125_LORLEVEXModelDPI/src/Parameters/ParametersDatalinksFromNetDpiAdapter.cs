/*
 * Reads the from-net datalink values of a DPI device as a read-only list of 16-bit words, fetched
 * in blocks of at most 16. The base translator sends the block 0 request built by InitRead and
 * passes the reply to InterpretRead. InterpretRead parses that reply, then sends synchronous
 * requests for blocks 1, 2 and so on until the count reported by the manager is covered. Each
 * reply goes through the shared DPI base interpretation before its payload is copied out, and any
 * failure ends the whole read.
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
    public class ParametersDatalinksFromNetDpiAdapter : ItemTranslator<ReadOnlyCollection<UInt16>>
    {

        public ParametersDatalinksFromNetDpiAdapter(IDpiDatalinksFromNetValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        /// <summary>
        /// Resolves the port number and virtual-device flag from the owner's manager, then builds
        /// the same request as the overload below.
        /// </summary>
        public static DpiMessage GetReadMessage(IDpiDatalinksFromNetValue src, ushort blockIndex)
        {
            byte portNumber = src.Manager.Port.Number;
            bool isVirtual = src.Manager.IsVirtualDevice;
            return GetReadMessage(portNumber, isVirtual, blockIndex);
        }

        /// <summary>
        /// Builds a DPI get for class 0x03, instance 0, attribute 0x11. The block number travels as
        /// two bytes from BitConverter in host byte order, so block 2 is sent as 02 00 on a
        /// little-endian machine.
        /// </summary>
        public static DpiMessage GetReadMessage(byte portNumber, bool isVirtual, ushort blockIndex)
        {
            DpiMessage message = new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x03,
                InstanceNumber = 0,
                AttributeNumber = 0x11,
                ServiceData = BitConverter.GetBytes(blockIndex),
            };
            message.Priority = MessagePriority.Normal;
            return message;
        }

        public static Result TryParseData(byte[] data, ushort numberOfDatalinks, ref int startIndex, out UInt16[] value)
        {
            value = null;
            // Each datalink takes two bytes, so 16 datalinks need 32 bytes; the same number is
            // passed as both minimum and maximum size.
            int numBytes = numberOfDatalinks * 2;
            var error = DpiParsing.VerifyMinMaxSize(data, startIndex, numBytes, numBytes);
            if (error.IsSuccess())
            {
                value = new UInt16[numberOfDatalinks];
                // Buffer.BlockCopy copies raw bytes into the array, so each word is assembled in
                // host byte order; startIndex advances only on success.
                Buffer.BlockCopy(data, startIndex, value, 0, numBytes);
                startIndex += numBytes;
            }

            return error;
        }

        protected override OnlineMessage InitRead(out Object translatorToken)
        {
            translatorToken = null;
            // The read always starts with block 0; InterpretRead does not read the token.
            return GetReadMessage((IDpiDatalinksFromNetValue)Owner, 0);
        }

        protected override Result InterpretRead(OnlineResponseMessage response, Object translatorToken,
                                                out ReadOnlyCollection<UInt16> value)
        {
            value = null;
            Result result;
            ushort[] currentBlock;
            List<UInt16> buffer = new List<ushort>();
            IDpiDatalinksFromNetValue owner = (IDpiDatalinksFromNetValue)Owner;

            // Example: with 40 datalinks, block 0 yields 16 and block 1 yields 16 (count 32).
            // Block 2 asks for Math.Min(8, 16) = 8, and the count reaches 48, ending the loop with
            // 40 values. With 0 datalinks the first reply is still parsed, for zero values, and
            // the loop never runs.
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
            // Later blocks are requested and awaited one at a time; the first failing block
            // returns its result with value left null, dropping the values gathered so far.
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
            // If the base interpretation fails, the caller gets this zero-filled array; on a parse
            // failure TryParseData replaces it with null.
            value = new ushort[numberOfDatalinks];
            Result result;
            int startIndex = 0;
            // startIndex is passed by reference, so the payload is parsed from wherever the base
            // DPI interpretation leaves it.
            result = DpiCommTranslator.InterpretBaseDpi(response, ref startIndex, Connection);
            if (result.IsSuccess())
            {
                result = TryParseData(response.Data, numberOfDatalinks, ref startIndex, out value);
            }

            // Failures carry the raw response in their log and the owner's read-error header
            // before being returned.
            if (result.IsError())
            {
                result.AppendOriginalMessageToLog(response.OriginalMessage);
                result.Header = ((IChangingData)Owner).ErrorReadingHeader();
            }

            return result;
        }
    }
}
