/*
 * Models one file instance from a device manifest and ties together the three data items that
 * control and read it: a command status, a write command and the compressed content. The
 * constructor looks up the instance's definition data, picks a parser for its file type and builds
 * each data item under a path ID made of Item_, the file type number, an underscore and a suffix,
 * attaching live sources when an adapter factory is given. GatherAndReadData returns stored data
 * for static file types; for dynamic ones it writes a gather command, polls the status until
 * Completed and then reads the compressed data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using System.Globalization;
using System.IO;

namespace LORLEVEX.Model.DPI.File {
    public class DpiFileItem : IDpiFileItem
    {
        /// <summary>
        /// TryGetFileType and TryGetChangingData rely on exactly this prefix, number, underscore
        /// and suffix layout.
        /// </summary>
        public const string PathIdItemPrefix = "Item_";
        public const string PathIdCommandStatusSuffix = "CommandStatus";
        public const string PathIdWriteCommandSuffix = "WriteCommand";
        public const string PathIdCompressedDataSuffix = "CompressedData";

        //====================================================================
        public FileParser FileParser { get; private set; }

        public IDpiFileClass Manager { get; private set; }
        public IDpiCommandStatus CommandStatus { get; private set; }
        public IDpiWriteCommand WriteCommand { get; private set; }
        public IDpiFileCompressedData FileCompressedData { get; private set; }

        public ushort Instance { get; private set; }
        public FileInstance FileType { get; private set; }
        public FileWriteCommand SupportedWriteCommand { get; private set; }

        //====================================================================
        private FileDefinitionItemData m_definitionItem;

        //====================================================================
        public DpiFileItem(IDpiFileClass manager, FileManifestInstanceInfo instanceInfo, IFileDpiLiveAdapterFactory adapterFactory)
        {
            // The dictionary indexer throws KeyNotFoundException if the definition data has no
            // item for this instance number.
            m_definitionItem = manager.DefinitionData.Items[instanceInfo.Instance];

            this.Manager = manager;
            this.Instance = instanceInfo.Instance;
            this.FileType = instanceInfo.FileType;
            this.SupportedWriteCommand = instanceInfo.SupportedWriteCommand;

            // The parser is only created here; ParseFileStream is not called, so ParsedItem holds
            // nothing until the parser is parsed.
            this.FileParser = ParserFactory.GetFileParser(FileType, m_definitionItem.Data);

            ///////////////////////////////////////////////////////////
            // Format the pathIDs                                    //
            ///////////////////////////////////////////////////////////
            string formatRoot = PathIdItemPrefix + Math2.ToDecString((byte)instanceInfo.FileType) + "_";
            CreateCommandStatus(manager, formatRoot, adapterFactory);
            CreateWriteCommand(manager, formatRoot, adapterFactory);
            CreateCompressedData(manager, formatRoot, adapterFactory);
        }

        //====================================================================
        private void CreateCommandStatus(IDpiFileClass manager, string formatRoot, IFileDpiLiveAdapterFactory adapterFactory)
        {
            DpiCommandStatus item = new DpiCommandStatus(this, formatRoot + PathIdCommandStatusSuffix, String.Format(CultureInfo.CurrentCulture, Properties.Resources.Desc_File_CommandStatus, this.Instance));
            // Without an adapter factory the item gets no ReadSource.
            if (adapterFactory.IsNotNull())
            {
                item.ReadSource = adapterFactory.GetCommandStatus(item);
            }
            this.CommandStatus = item;
        }

        //====================================================================
        private void CreateWriteCommand(IDpiFileClass manager, string formatRoot, IFileDpiLiveAdapterFactory adapterFactory)
        {
            DpiWriteCommand item = new DpiWriteCommand(this, formatRoot + PathIdWriteCommandSuffix, String.Format(CultureInfo.CurrentCulture, Properties.Resources.Desc_File_WriteCommand, this.Instance));
            if (adapterFactory.IsNotNull())
            {
                item.WriteSource = adapterFactory.GetWriteCommand(item);
            }
            this.WriteCommand = item;
        }

        //====================================================================
        private void CreateCompressedData(IDpiFileClass manager, string formatRoot, IFileDpiLiveAdapterFactory adapterFactory)
        {
            DpiFileCompressedData item = new DpiFileCompressedData(this, formatRoot + PathIdCompressedDataSuffix, String.Format(CultureInfo.CurrentCulture, Properties.Resources.Desc_File_CompressedData, this.Instance));
            if (adapterFactory.IsNotNull())
            {
                item.ReadSource = adapterFactory.GetFileCompressedData(item);
            }
            this.FileCompressedData = item;
        }

        //====================================================================
        public Response<Stream> GatherAndReadData(TaskToken token)
        {
            // Static file types need no device round trip: the definition item's stored stream is
            // returned, stamped with DateTime.MinValue rather than a read time.
            if (FileExtensions.IsDynamicData(this.FileType))
            {
                return ReadLatestOnlineData(token);
            }

            return new Response<Stream>(m_definitionItem.Data, DateTime.MinValue);
        }

        //====================================================================
        /// <summary>
        /// Initiates a data collection from the peripheral and waits for a response
        /// </summary>
        /// <returns>buffer from collected data</returns>
        private Response<Stream> ReadLatestOnlineData(TaskToken token)
        {
            // Progress is split by passing 1, 10 and 89 to Split: tokens[0] covers the gather
            // write, tokens[1] the status polling and tokens[2] the final compressed data read.
            List<TaskToken> tokens = token.Split(new uint[] { 1, 10, 89 });
            // The gather request and the polling happen only when the manifest lists Gather among
            // the instance's supported write commands; otherwise the compressed data is read
            // directly.
            bool requestGather = this.SupportedWriteCommand.HasFlag(FileWriteCommand.Gather);
            if (requestGather)
            {
                //request a file update
                this.WriteCommand.WriteRetry(tokens[0], FileWriteCommand.Gather, true);
                tokens[0].Progress.Report((1));
            }

            //waiting for the drive to respond
            while (requestGather)
            {
                //read the command status
                Datum<FileCommandStatus> statusResponse = this.CommandStatus.ReadRetry(tokens[1], true, MessageInputButtonData.GetRetryCancel());

                //check for completion of the task
                if (statusResponse.Value == FileCommandStatus.Completed)
                {
                    // Only Completed ends the wait; every other status, Failed and NoConnection
                    // included, leads to another poll.
                    break;
                }

                // Polls four times a second, each poll reading the status through ReadRetry with
                // retry and cancel choices.
                System.Threading.Thread.Sleep(250);
            }
            // Both early stages are marked done even when no gather was requested, so overall
            // progress moves on to the read stage.
            tokens[0].Progress.Report(1);
            tokens[1].Progress.Report(1);

            Datum<ReadOnlyStream> stream = this.FileCompressedData.ReadRetry(tokens[2], true);

            return new Response<Stream>(stream.Value, DateTime.UtcNow);
        }
         
        //====================================================================
        public static bool TryGetFileType(string pathId, out FileInstance instance, out string dataId)
         {
             // All outputs are reset first, so every false return leaves instance 0 and dataId
             // null.
             ushort instanceArg = 0;
             instance = 0;
             dataId = null;

             if (pathId.IsNull())
             {
                 return false;
             }

             if (!pathId.StartsWith(PathIdItemPrefix, StringComparison.Ordinal))
             {
                 return false;
             }

             // For Item_12_WriteCommand the search starts after the prefix and finds the
             // underscore at index 7, so the text between gives 12 as the file type and dataId
             // becomes WriteCommand.
             int index = pathId.IndexOf('_', PathIdItemPrefix.Length);
             // A path with no second underscore, or one ending in it such as Item_12_, has no data
             // ID and is rejected.
             if (index < 0
                 || index == pathId.Length - 1)
             {
                 return false;
             }
            
             // Empty, non-numeric or out-of-range text between the underscores fails here, for
             // example Item__X or Item_70000_X.
             if (!UInt16.TryParse(pathId.Substring(PathIdItemPrefix.Length, index - PathIdItemPrefix.Length), out instanceArg))
             {
                 return false;
             }

             instance = (FileInstance)instanceArg;
             dataId = pathId.Substring(index + 1);
             return true;
         }

        //====================================================================
        public bool TryGetChangingData(String dataPathId, out IChangingData changingData)
        {
            // The string switch matches ordinally and case-sensitively against the three suffixes,
            // so dataPathId must be the data ID as returned by TryGetFileType.
            switch (dataPathId)
            {
                case PathIdCommandStatusSuffix:
                    changingData = this.CommandStatus;
                    return true;

                case PathIdCompressedDataSuffix:
                    changingData = this.FileCompressedData;
                    return true;

                case PathIdWriteCommandSuffix:
                    changingData = this.WriteCommand;
                    return true;

                default:
                    changingData = null;
                    return false;
            }
        }

    }
}
