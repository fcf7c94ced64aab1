/*
 * Upgrades cached rating-table definition data from a live DPI device and reports the cost of that
 * load. GetLoadRatio returns null when the catalog flags the table as bad, the data is at version
 * 8 or later, or the module is unsupported. UpgradeDefinitionData stops early on an unsupported
 * module or the bad flag, and reads only for data at version 7 or older. In that case it reads the
 * rating option bit mask, then the compressed table in 96-byte blocks, unzips the joined blocks
 * into the definition's XML stream and marks the data as version 1.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using LORLEVEX.Model.DPI.RatingTable;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Model.DPI.Properties;


namespace LORLEVEX.Model.DPI.RatingTable
{
    public class RatingTableDefinitionDpiAdapter : IConnectionDefinitionAdapter
    {
        #region IConnectionDefinitionAdapter members

        /// <summary>
        /// Checks run in order: bad-table flag, then version, then support. owner must implement
        /// IDpiRatingTableClass and also IDpiModuleData and IModuleData, or the casts throw.
        /// </summary>
        public uint? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
        {
            bool skip = ((IDpiModuleData)(IDpiRatingTableClass)owner).DeviceInfo.CatalogData.BadRatingTable;
            if (skip)
            {
                return null;
            }

            if (definitionData.Version >= DpiModuleData.VersionDdbV8)
            {
                return null;    // no connection for V8
            }
            if (!((IModuleData)(IDpiRatingTableClass)owner).IsSupported)
            {
                return null;    // no data, so no load required
            }
            else
            {
                // A supported version-7 load yields 6 * 250 = 1500.
                return 6 * 250; // Version 7
            }
        }

        /// <summary>
        /// updatedDataFromConnection stays false and the version stays unchanged when the module is
        /// unsupported, the table is flagged bad, or the data is newer than version 7. Version is
        /// reassigned only as the last step, so an upgrade stopped inside a read step keeps the old
        /// version.
        /// </summary>
        public void UpgradeDefinitionData(TaskToken token, IDataManager owner, RecordInfo definitionData, IConnection connection, out bool updatedDataFromConnection)
        {
            updatedDataFromConnection = false;
            InitializationInformation initInfo = new InitializationInformation
            {
                Token = token,
                DataManager = (IDpiRatingTableClass)owner,
                DefinitionData = (RatingTableDefinitionData)definitionData,
                Connection = connection,
                UpdatedFromConnection = false
            };

            if (!initInfo.DataManager.IsSupported)
            {
                return;
            }

            // this instance is not supported in these downline catalogs
            {
                bool skip = initInfo.DataManager.DeviceInfo.CatalogData.BadRatingTable;
                if (skip)
                {
                    return;
                }
            }

            // for pre-version 8, read rating option bit mask and rating table
            if (initInfo.DefinitionData.Version <= DpiModuleData.VersionDdbV7)
            {
                InitializeRatingOptionBitMask(initInfo);
                InitializeRatingTable(initInfo, token);
            }
            else
            {
                // if the previous version is unrecognizable, these data will already be defaulted
                return;
            }

            // any donor data from the connection should be marked as true
            updatedDataFromConnection = initInfo.UpdatedFromConnection;
            // Reaching this line means both steps completed. The data is now stamped with
            // DpiModuleData.Version1, the same version the IUXML adapter reports as its maximum.
            definitionData.Version = DpiModuleData.Version1;
        }

        private void InitializeRatingOptionBitMask(InitializationInformation initInfo)
        {
            // Sends a synchronous Get for attribute 4. ThrowIfEnding is handed the read result, so
            // a failed read or an ending token stops here before the mask is stored.
            Response<byte> result = ReadRatingOptionBitMask(initInfo.Connection, initInfo.Port, initInfo.IsVirtual);
            initInfo.Token.ThrowIfEnding(result.Result);
            initInfo.DefinitionData.RatingOptionBitMask = (RatingOptionBitMask)result.Data;
            initInfo.UpdatedFromConnection = true;
        }

        public static Response<byte> ReadRatingOptionBitMask(IConnection connection, byte portNumber, bool isVirtual)
        {
            DpiMessage request = MessageReadRatingOptionBitMask(portNumber, isVirtual);
            return connection.SendSyncIfValid(request).InterpretByteRead(connection);
        }

        public static DpiMessage MessageReadRatingOptionBitMask(byte portNumber, bool isVirtual)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x2F,
                InstanceNumber = 0,
                AttributeNumber = 4,
                Priority = MessagePriority.Low
            };
        }

        public static Response<uint> ReadRatingTableCompressedSize(IConnection connection, byte portNumber, bool isVirtual, ushort instance)
        {
            DpiMessage request = MessageReadRatingTableCompressedSize(portNumber, isVirtual, instance);
            return connection.SendSyncIfValid(request).InterpretUInt32Read(connection);
        }

        /// <summary>
        /// Attribute 1 of the given instance holds the compressed table size that
        /// ReadAllRatingTableData divides by the 96-byte block size.
        /// </summary>
        public static DpiMessage MessageReadRatingTableCompressedSize(byte portNumber, bool isVirtual, ushort instance)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x2F,
                InstanceNumber = instance,
                AttributeNumber = 1,
                Priority = MessagePriority.Low
            };
        }

        /// <summary>
        /// Builds one Get request per block, numbered 0 to numberOfBlocks - 1. Each request is
        /// tagged with its index and a progress text that counts from 1. All are sent through
        /// SendMultipleMessages with a parser for each reply, and numberOfBlocks 0 gives an empty
        /// request list.
        /// </summary>
        public static List<byte[]> ReadRatingTableData(TaskToken token, IConnection connection, byte portNumber, bool isVirtual, ushort instance, uint numberOfBlocks)
        {
            List<Tuple<OnlineMessage, string, object>> dpiMessageList = new List<Tuple<OnlineMessage, string, object>>();
            for (int i = 0; i < numberOfBlocks; i++)
            {
                DpiMessage request = MessageReadRatingTableData(portNumber, isVirtual, instance, (ushort)i);
                string description = string.Format(CultureInfo.CurrentCulture, Resources.ReadingRatingTableBlock, i + 1);
                dpiMessageList.Add(new Tuple<OnlineMessage, string, object>(request, description, i));
            }

            return connection.SendMultipleMessages(token, dpiMessageList, (response, myToken) =>
            {
                byte[] dummy = null;
                Result result;
                int position = 0;

                // InterpretBaseDpi checks the reply and advances position by reference. A failing
                // reply becomes an error response with no block data.
                result = response.InterpretBaseDpi(ref position, connection);
                if (!result.IsSuccess())
                {
                    return new Response<byte[]>(result);
                }

                result = TryParseRatingTableData(response.Data, ref position, out dummy);

                MessageHelper.AppendOriginalMessageToLog(result, response.OriginalMessage);

                return new Response<byte[]>(null, result, dummy, response.ReceiveTimeStamp);
            });
        }

        /// <summary>
        /// Takes every byte from startIndex to the end as the block, so a reply with nothing after
        /// the header yields an empty array. startIndex is not advanced, and the result is always
        /// success.
        /// </summary>
        public static Result TryParseRatingTableData(byte[] data, ref int startIndex, out byte[] value)
        {
            value = null;
            int blockSize = data.Length - startIndex;
            value = new byte[blockSize];
            Array.Copy(data, startIndex, value, 0, blockSize);
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Attribute 2 with a block index returns that block. The index goes in the payload as the
        /// two bytes BitConverter gives for a ushort, in the machine's byte order; index 1 on a
        /// little-endian machine is sent as 01 00.
        /// </summary>
        public static DpiMessage MessageReadRatingTableData(byte portNumber, bool isVirtual, ushort instance, ushort index)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = 0x2F,
                InstanceNumber = instance,
                AttributeNumber = 2,
                Priority = MessagePriority.Low,
                ServiceData = BitConverter.GetBytes(index)
            };
        }

        private void InitializeRatingTable(InitializationInformation initInfo, TaskToken token)
        {
            // Rewinding first means UnzipRatingTable is handed the stream at position 0, whatever
            // earlier code left there.
            initInfo.DefinitionData.RatingTableXmlString.Position = 0;
            List<byte[]> data = ReadAllRatingTableData(initInfo, token);
            using (ChunkedMemoryStream memoryStream = new ChunkedMemoryStream())
            {
                // Blocks are appended in the order of the returned list, which gives the whole
                // compressed table as one stream.
                foreach (byte[] block in data)
                {
                    memoryStream.Write(block, 0, block.Length);
                }
                RatingTableDefinitionData.UnzipRatingTable(memoryStream, initInfo.DefinitionData.RatingTableXmlString);
            }
            initInfo.UpdatedFromConnection = true;
        }

        private List<byte[]> ReadAllRatingTableData(InitializationInformation initInfo, TaskToken token)
        {
            Response<uint> compressedSize = ReadRatingTableCompressedSize(initInfo.Connection, initInfo.Port, initInfo.IsVirtual, 1);
            // On cancellation or a failed size read the upgrade is stopped before any block is
            // read.
            token.ThrowIfEnding(compressedSize.Result);

            const uint BlockSize = 96;
            // Blocks are counted by rounding up: a size of 200 gives 200 / 96 = 2.08, so 3 blocks;
            // 192 gives exactly 2; 0 gives none.
            uint numberOfBlocks = (uint)Math.Ceiling(compressedSize.Data / (double)BlockSize);
            return ReadRatingTableData(token, initInfo.Connection, initInfo.Port, initInfo.IsVirtual, 1, numberOfBlocks);
        }

        #endregion

        /// <summary>
        /// Carries the state of one upgrade through the helper steps. Port and IsVirtual are read
        /// from DataManager on every access. UpdatedFromConnection starts false and is set by each
        /// step that stores device data.
        /// </summary>
        internal class InitializationInformation
        {
            public TaskToken Token { get; set; }
            public IDpiRatingTableClass DataManager { get; set; }
            public RatingTableDefinitionData DefinitionData { get; set; }
            public IConnection Connection { get; set; }

            public byte Port
            {
                get { return DataManager.Port.Number; }
            }

            public bool IsVirtual
            {
                get { return DataManager.IsVirtualDevice; }
            }

            public bool UpdatedFromConnection { get; set; }

        }


        #region IDefinitionCacheAdapter and Constructor Methods

        public RecordInfo CreateEmptyData()
        {
            return new RatingTableDefinitionData();
        }

        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((IDpiRatingTableClass)target).DefinitionData = (RatingTableDefinitionData)databaseData;
        }
        #endregion


    }
}
