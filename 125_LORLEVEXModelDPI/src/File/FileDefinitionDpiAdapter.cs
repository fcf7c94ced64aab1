/*
 * Reads the File definition class of a device over synchronous DPI get messages and stores the
 * result in FileDefinitionData. UpgradeDefinitionData fetches the option support bits and the
 * manifest, which is the compressed data of instance 0. For each static file type in the manifest
 * it then fetches the instance support bits and the compressed data, and finally marks the data
 * Version1. GetLoadRatio estimates the work for data not yet upgraded from the device's instance
 * count. The message builders and parsers are public static members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.File
{
   internal class FileDefinitionDpiAdapter : IConnectionDefinitionAdapter
    {
        private const byte FileDefinitionClass = 54;
        private const ushort FileDefinitionInstanceZero = 0;
        private const byte FileDefinitionInstanceSupportBitsAttribute = 1;
        private const byte FileDefinitionOptionSupportBitsAttribute = 2;
        private const byte FileDefinitionNumberOfInstancesAttribute = 3;
        private const byte FileDefinitionCompressedDataSize = 4;
        private const byte FileDefinitionDataCompressedDataAttribute = 5;
        /// <summary>
        /// ReadData divides the reported compressed size by this value to get the number of chunk
        /// reads.
        /// </summary>
        private const double CompressedDataReadSize = 96d;
        /// <summary>
        /// Load weight per file instance, used by GetLoadRatio.
        /// </summary>
        private const uint DefinitionSingleEntity = 20;

        /// <summary>
        /// Carries the state shared by one upgrade or load-ratio pass. Port and IsVirtual are read
        /// from DataManager on every access, and each Initialize step sets UpdatedFromConnection
        /// after it writes device data.
        /// </summary>
        internal class InitializationInformation
        {
            public TaskToken Token { get; set; }
            public IDpiFileClass DataManager { get; set; }
            public FileDefinitionData DefinitionData { get; set; }
            public IConnection Connection { get; set; }
            public byte Port { get { return DataManager.Port.Number; } }
            public bool IsVirtual { get { return DataManager.IsVirtualDevice; } }
            public bool UpdatedFromConnection { get; set; }
        }

        /// <summary>
        /// Returns null when the stored definition is already Version1 or the device lacks the
        /// FileObj flag. Otherwise it reads the instance count from the device and scales it, so 3
        /// instances give 3 × 20 = 60.
        /// </summary>
        public uint? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
        {
            if (definitionData.Version >= DpiModuleData.Version1)
            {
                return null;
            }

            if (!((IDpiModuleData)owner).DeviceInfo.ExtendedSupportBits.Data.Value.HasFlag(DpiProductExtendedSupportOptions.FileObj))
            {
                return null;
            }

            // The temporary token is disposed once the read returns.
            using (var token = new TaskToken())
            {
                var initInfo = new InitializationInformation()
                {
                    Token = token,
                    DataManager = (IDpiFileClass)owner,
                    DefinitionData = (FileDefinitionData)definitionData,
                    Connection = owner.Connection,
                    UpdatedFromConnection = false,
                };

                var loadRatio = ReadNumberOfInstances(initInfo).GetIfValid(initInfo.Token) * DefinitionSingleEntity;

                return loadRatio;
            }
        }

        /// <summary>
        /// Downloads definition data only when the class is supported and the stored version is
        /// below Version1, then sets the version to Version1.
        /// </summary>
        public void UpgradeDefinitionData(TaskToken token, IDataManager owner, RecordInfo definitionData, IConnection connection, out bool updatedDataFromConnection)
        {
            updatedDataFromConnection = false;
            var initInfo = new InitializationInformation()
            {
                Token = token,
                DataManager = (IDpiFileClass)owner,
                DefinitionData = (FileDefinitionData)definitionData,
                Connection = connection,
                UpdatedFromConnection = false,
            };

            // An unsupported class leaves updatedDataFromConnection false and the version
            // unchanged.
            if (!initInfo.DataManager.IsSupported)
            {
                // No data to collect; class is not supported.
                return;
            }

            if (initInfo.DefinitionData.Version >= DpiModuleData.Version1)
            {
                // Data is up to date; no need to download anything
                return;
            }

            // In order, the sub-tokens serve the option support bits, the manifest read and all
            // instance reads.
            List<TaskToken> subTokens = initInfo.Token.Split(new uint[] { 1, 1, 99 });

            this.InitializeOptionSupportBits(initInfo);
            subTokens[0].Progress.Report(1D);

            // The manifest must be read before the instances because it lists them, and it is read
            // as the data of instance 0.
            var fileManifest = this.InitializeManifestFile(initInfo, subTokens[1]);
            // One token is made per manifest entry. progress indexes these tokens by the number of
            // static entries handled so far.
            var instances = subTokens[2].Split(fileManifest.Count);

            int progress = 0;
            // Only entries for which IsStaticData is true, which is PeripheralFRT, are downloaded
            // here.
            foreach (var fileInstance in fileManifest.Where(x => x.FileType.IsStaticData()))
            {
                // InitializeInstance must run first, because the next two steps index
                // Items[instance].
                this.InitializeInstance(initInfo, fileInstance.Instance);
                var instanceTokens = instances[progress].Split(new uint[] { 1, 99 });
                this.InitializeInstanceSupportBits(initInfo, fileInstance.Instance, instanceTokens[0]);
                InitializeData(initInfo, fileInstance.Instance, instanceTokens[1]);
                instanceTokens[1].Progress.Report(1D);

                progress++;
            }

            updatedDataFromConnection = initInfo.UpdatedFromConnection;
            // Once the version is Version1, later calls return early and GetLoadRatio returns
            // null.
            definitionData.Version = DpiModuleData.Version1;
        }

        /// <summary>
        /// Initialize the Option Support Bits
        /// </summary>
        /// <param name="initInfo"></param>
        private void InitializeOptionSupportBits(InitializationInformation initInfo)
        {
            FileSupportBits supportBits = ReadOptionSupportBits(initInfo).GetIfValid(initInfo.Token);

            initInfo.DefinitionData.SupportBits = supportBits;
            initInfo.UpdatedFromConnection = true;
        }

        private void InitializeInstance(InitializationInformation initInfo, UInt16 instance)
        {
            var fileInfo = new FileDefinitionItemData();
            initInfo.DefinitionData.Items.Add(instance, fileInfo);
        }

        private void InitializeInstanceSupportBits(InitializationInformation initInfo, UInt16 instance, TaskToken token)
        {
            FileItemSupportBits supportBits = ReadInstanceSupportBits(initInfo, instance).GetIfValid(token);

            initInfo.DefinitionData.Items[instance].SupportBits = supportBits;
            initInfo.UpdatedFromConnection = true;
        }

        private void InitializeData(InitializationInformation initInfo, UInt16 instance, TaskToken token)
        {
            List<byte[]> data = this.ReadData(initInfo, token, instance);
            // Chunks are concatenated in read order and written to the item's Data stream. An
            // empty list writes nothing.
            initInfo.DefinitionData.Items[instance].Data.Write(data.SelectMany(y => y));
            initInfo.UpdatedFromConnection = true;
        }

        private IList<FileManifestInstanceInfo> InitializeManifestFile(InitializationInformation initInfo, TaskToken token)
        {
            var data = this.ReadData(initInfo, token, 0);
            initInfo.DefinitionData.FileManifest.Write(data.SelectMany(y => y));
            initInfo.UpdatedFromConnection = true;
            var parser = new FileManifestParser(initInfo.DefinitionData.FileManifest);

            return parser.SupportedFileInstances;
        }

        #region Read Methods
        public static Response<FileSupportBits> ReadOptionSupportBits(InitializationInformation info)
        {
            var msg = MessageReadOptionSupportBits(info.Port, info.IsVirtual);
            // The 64-bit value read from the device is cast directly to the FileSupportBits flags.
            return DpiCommTranslator.InterpretUInt64Read(info.Connection.SendSyncIfValid(msg), info.Connection).To(bits => (FileSupportBits)bits);
        }

        public static DpiMessage MessageReadOptionSupportBits(byte portNumber, bool virtualPort)
            => new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = FileDefinitionClass,
                InstanceNumber = FileDefinitionInstanceZero,
                AttributeNumber = FileDefinitionOptionSupportBitsAttribute,
                Priority = MessagePriority.Normal,
            };

        public static Response<ushort> ReadNumberOfInstances(InitializationInformation info)
        {
            var msg = MessageReadNumberOfInstances(info.Port, info.IsVirtual);
            // ParseNumberOfInstances decodes the two-byte reply into the count.
            return info.Connection.BasicSyncRead<ushort>(msg, ParseNumberOfInstances);
        }

        public static DpiMessage MessageReadNumberOfInstances(byte portNumber, bool virtualPort)
            => new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = FileDefinitionClass,
                InstanceNumber = FileDefinitionInstanceZero,
                AttributeNumber = FileDefinitionNumberOfInstancesAttribute,
                Priority = MessagePriority.Normal,
            };

        public static Response<FileItemSupportBits> ReadInstanceSupportBits(InitializationInformation info, ushort instance)
        {
            var msg = MessageReadInstanceSupportBits(info.Port, info.IsVirtual, instance);
            return DpiCommTranslator.InterpretUInt64Read(info.Connection.SendSyncIfValid(msg), info.Connection).To(bits => (FileItemSupportBits)bits);
        }

        public static DpiMessage MessageReadInstanceSupportBits(byte portNumber, bool virtualPort, ushort instance)
            => new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = FileDefinitionClass,
                InstanceNumber = instance,
                AttributeNumber = FileDefinitionInstanceSupportBitsAttribute,
                Priority = MessagePriority.Normal,
            };

        public static Response<uint> ReadDataCompressedSize(IConnection connection, byte portNumber, bool isVirtual, ushort instance)
        {
            var msg = MessageReadCompressedDataSize(portNumber, isVirtual, instance);
            return DpiCommTranslator.InterpretUInt32Read(connection.SendSyncIfValid(msg), connection);
        }

        public static DpiMessage MessageReadCompressedDataSize(byte portNumber, bool isVirtual, ushort instance)
            => new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = FileDefinitionClass,
                InstanceNumber = instance,
                AttributeNumber = FileDefinitionCompressedDataSize,
                Priority = MessagePriority.Normal,
            };

        /// <summary>
        /// Reads the compressed size attribute first, and returns an empty list on cancellation or
        /// a failed size read. Otherwise the chunk count is the size divided by 96, rounded up, so
        /// 200 bytes give ceil(2.08) = 3 reads and 0 bytes give none.
        /// FileCompressedDataAdapter.ReadData then performs those reads.
        /// </summary>
        private List<byte[]> ReadData(InitializationInformation initInfo, TaskToken token, UInt16 instance)
        {
            List<byte[]> ret = new List<byte[]>();

            var sizeResult = ReadDataCompressedSize(initInfo.Connection, initInfo.Port, initInfo.IsVirtual, instance);
            if (token.IsCancellationRequested || !sizeResult.Result.IsSuccess())
            {
                return ret;
            }

            var count = (uint)Math.Ceiling(sizeResult.Data / CompressedDataReadSize);

            return FileCompressedDataAdapter.ReadData(
                token,
                initInfo.Connection,
                initInfo.Port,
                initInfo.IsVirtual,
                instance,
                count);
        }

        /// <summary>
        /// The chunk index travels as ServiceData, two bytes in BitConverter's platform byte order.
        /// </summary>
        public static DpiMessage MessageReadData(byte portNumber, bool isVirtual, ushort instance, ushort index)
            => new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, isVirtual),
                ClassNumber = FileDefinitionClass,
                InstanceNumber = instance,
                AttributeNumber = FileDefinitionDataCompressedDataAttribute,
                Priority = MessagePriority.Normal,
                ServiceData = BitConverter.GetBytes(index),
            };

        #endregion

        #region Parsing Methods

        /// <summary>
        /// Checks the bounds with VerifyMinMaxSize using 2 for both limits. On failure value stays
        /// 0 and startIndex is unchanged; on success value is read at startIndex and startIndex
        /// advances by 2.
        /// </summary>
        public static Result ParseNumberOfInstances(byte[] data, ref int startIndex, out ushort value)
        {
            var result = DpiParsing.VerifyMinMaxSize(data, startIndex, 2, 2);

            value = default(ushort);
            if (!result.IsSuccess())
            {
                return result;
            }

            value = BitConverter.ToUInt16(data, startIndex);
            startIndex += 2;
            return result;
        }

        /// <summary>
        /// Reads consecutive two-byte values while at least two bytes remain, so an odd trailing
        /// byte is never read. For example, bytes 01 00 02 00 on a little-endian machine give [1,
        /// 2].
        /// </summary>
        public static Result ParseSupportList(byte[] data, ref int startIndex, out List<ushort> value)
        {
            value = new List<ushort>();
            while (startIndex < data.Length - 1)
            {
                value.Add(BitConverter.ToUInt16(new byte[] { data[startIndex], data[startIndex + 1] }, 0));
                startIndex += 2;
            }

            startIndex += 2;
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Copies every byte from startIndex to the end of data into value.
        /// </summary>
        public static Result TryParseData(byte[] data, ref int startIndex, out byte[] value)
        {
            value = null;
            int sizeOfList = data.Length - startIndex;
            value = new byte[sizeOfList];
            Array.Copy(data, startIndex, value, 0, sizeOfList);

            startIndex += 2;
            return Result.GetSuccessResult();
        }
        #endregion

        /// <summary>
        /// Returns an empty FileDefinitionData for the caller to fill.
        /// </summary>
        public RecordInfo CreateEmptyData()
        {
            return new FileDefinitionData();
        }

        /// <summary>
        /// target must implement IDpiFileClass and databaseData must be a FileDefinitionData; other
        /// types make the casts throw InvalidCastException.
        /// </summary>
        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((IDpiFileClass)target).DefinitionData = (FileDefinitionData)databaseData;
        }
    }
}
