/*
 * Moves config storage instances between the application and a DPI device, for both upload and
 * download. Downloads first delete all device storage through the manager's config command and
 * poll until the delete flag clears. They then write each storage item's blocks, with the overall
 * task token split in proportion to each item's block count. Uploads refresh the manager's item
 * list, read each storage item's block count from the device and split the token by those counts.
 * The item reads then run in that proportion.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace LORLEVEX.Model.DPI.Config
{
    public class ConfigUploadDownloadAdapter : IUploadAdapter, IDownloadExtraAdapter, IDownloadAdapter, ILiveDownloadAdapter
    {
        public IDpiConfigClass Manager { get; private set; }

        public ConfigUploadDownloadAdapter(IDpiConfigClass owner)
        {
            Manager = owner;
        }

        /// <summary>
        /// Gets the download extra load ratio.
        /// </summary>
        /// <param name="includeDefaultData">if set to <c>true</c> [include default data].</param>
        /// <returns>System.Nullable&lt;System.UInt32&gt;.</returns>
        public uint? GetDownloadExtraLoadRatio(bool includeDefaultData)
        {
            int total = 0;
            List<IDpiConfigItem> items = Manager.Items.CopyList();
            // Index 0 is skipped, so the first item never counts toward the ratio.
            // DownloadExtraConfigData uses the same starting index.
            for(int i = 1; i < items.Count; i++)
            {
                if(!items[i].Descriptor.HasFlag(DpiConfigInstanceDescriptor.StorageInstance))
                {
                    continue;
                }

                // is_null holds the item's block count. Items with 0 blocks log a warning and are
                // left out; for example, storage items with 3 and 0 blocks give 3.
                int is_null = items[i].ConfigLoad.Data.Value.Blocks.Count;
                if(is_null == 0)
                {
                    Logger.Instance.Warn("Attemping to download 0-block config data.  Skipping it.");
                    continue;
                }

                total += is_null;
            }

            // A total of 0 becomes null rather than 0.
            return total == 0 ? (uint?)null : (uint)total;
        }

        /// <summary>
        /// Downloads the extra configuration data.
        /// </summary>
        /// <param name="includeDefaultData">if set to <c>true</c> [include default data].</param>
        /// <param name="token">The token.</param>
        public void DownloadExtraConfigData(bool includeDefaultData, TaskToken token)
        {
            var loadRatios = new List<uint>();
            List<IDpiConfigItem> items = Manager.Items.CopyList();
            var edited = new List<IDpiConfigItem>();
            // Storage is deleted before the loop collects items, so every item is written into
            // freshly cleared storage.
            ResetConfig(token, Manager);

            for(int number = 1; number < items.Count; number++)
            {
                if(!items[number].Descriptor.HasFlag(DpiConfigInstanceDescriptor.StorageInstance)
                    || items[number].ConfigLoad.Data.Value.Blocks.Count == 0)
                {
                    continue;
                }

                // edited and loadRatios grow together, so split[index] is the token share for
                // edited[index].
                edited.Add(items[number]);
                loadRatios.Add((uint)(items[number].ConfigLoad.Data.Value.Blocks.Count));
            }

            IList<TaskToken> split = token.Split(loadRatios);
            for(int index = 0; index < edited.Count; index++)
            {
                edited[index].ConfigLoad.DownloadCurrentRetry(split[index], true);
            }
        }

        /// <summary>
        /// Gets the extra download.
        /// </summary>
        /// <param name="includeDefaultData">if set to <c>true</c> [include default data].</param>
        /// <returns></returns>
        public List<OnlineMessage> GetExtraDownload(bool includeDefaultData)
        {
            return null;
        }

        /// <summary>
        /// Resets the config.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="manager">The manager.</param>
        private static void ResetConfig(TaskToken token, IDpiConfigClass manager)
        {
            if(!manager.ConfigCommand.IsSupported)
            {
                return;
            }

            token.Progress.Report(Properties.Resources.DeletingCopyCat);
            // The delete-all command is written with retry and cancel choices offered to the user.
            manager.ConfigCommand.WriteSource.WriteRetry(token, DpiConfigCommands.DeleteAllStorage, false,
                            MessageInputButtonData.GetRetryCancel());
            WaitForDelete(token, manager);
            // Clearing the progress text after the wait removes the delete message before the
            // block writes begin reporting.
            token.Progress.Report(string.Empty);
        }

        /// <summary>
        /// Waits for delete.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="manager">The manager.</param>
        private static void WaitForDelete(TaskToken token, IDpiConfigClass manager)
        {
            // Re-reads the command every 250 ms and keeps looping as long as the value still has
            // the DeleteAllStorage flag set.
            while(manager.ConfigCommand.ReadRetry(token, false, token.MessageButtonOptions).Value.HasFlag(DpiConfigCommands.DeleteAllStorage))
            {
                Thread.Sleep(250);
            }
        }

        /// <summary>
        /// Gets the download data.
        /// </summary>
        /// <param name="requiredData">The required data.</param>
        /// <param name="includeDefaultData">if set to <c>true</c> [include default data].</param>
        /// <returns></returns>
        public List<DpiConfigDataPieceDownload> GetDownloadData(DpiConfigParsedData requiredData, bool includeDefaultData)
        {
            return new List<DpiConfigDataPieceDownload>();
        }

        public uint GetUploadLoadRatio(TaskToken token, RecordTypes recordTypes, bool blocksWillBeProvided)
        {
            if (!Manager.IsSupported)
            {
                return 0;
            }
            using (UpdatedDataSet updater = new UpdatedDataSet(Manager.Node))
            {
                // The items are re-read into a short-lived updater so the storage flags and read
                // sources checked next come from the device.
                token.TryAction(Manager.ItemsReadSource.Read, token, updater,
                    MessageInputButtonData.GetRetryCancel());
            }

            List<Tuple<IDpiConfigItem, uint>> copyCatUploadRatios = GetCopycatUploadRatios(token);
            uint uploadLoadRatio = 0;
            foreach (Tuple<IDpiConfigItem, uint> tuple in copyCatUploadRatios)
            {
                uploadLoadRatio += tuple.Item2;
            }

            return uploadLoadRatio;
        }

        public void Upload(TaskToken token, RecordTypes recordTypes, DpiConfigParsedData data, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            if (!Manager.IsSupported)
            {
                return;
            }

            List<Tuple<IDpiConfigItem, uint>> copyCatUploadRatios = GetCopycatUploadRatios(token);
            // Upload reads the block counts again instead of reusing GetUploadLoadRatio's values,
            // and the token is split in proportion to those fresh counts.
            IList<TaskToken> updateTokens = token.Split(copyCatUploadRatios.Select(a => a.Item2));
            for (int index = 0; index < copyCatUploadRatios.Count; index++)
            {
                copyCatUploadRatios[index].Item1.ConfigLoad.ReadSource.PartialSyncReadReport(updateTokens[index], updater);
            }
        }

        private List<Tuple<IDpiConfigItem, uint>> GetCopycatUploadRatios(TaskToken token)
        {
            var copycat_upload_ratios = new List<Tuple<IDpiConfigItem, uint>>();

            List<IDpiConfigItem> items_ = Manager.Items.CopyList();
            for (int number = 0; number < items_.Count; number++)
            {
                // Only items flagged as storage instances that have a non-null read source are
                // counted.
                if (items_[number].Descriptor.HasFlag(DpiConfigInstanceDescriptor.StorageInstance) &&
                    !items_[number].ConfigLoad.ReadSource.IsNull())
                {
                    // The list index number is passed as the instance argument, and reading the
                    // count offers retry or cancel.
                    ushort blocksValue = token.TryResponse((int n) => ConfigBlockDpiAdapter.ReadNumberOfBlocks(Manager.Connection, Manager.PortNumber, Manager.IsVirtualDevice, (ushort) n), number, MessageInputButtonData.GetRetryCancel());
                    copycat_upload_ratios.Add(new Tuple<IDpiConfigItem, uint>(items_[number], blocksValue));
                }
            }

            return copycat_upload_ratios;
        }

        public uint GetDownloadRatio(IDataManager target, RecordInfo data)
        {
            var typedTarget = (IDpiConfigClass)target;
            var valueData = (ConfigLiveData)data;
            if (!typedTarget.IsSupported)
            {
                return 0;
            }
            // Sums the block counts of every item in the live data, including items that Download
            // does not write.
            return (uint)valueData.ItemData.Sum(x => x.Data.Blocks.Count);
        }

        public void Download(TaskToken token, IDataManager target, RecordInfo data)
        {
            var typedTarget = (IDpiConfigClass) target;
            var valueData = (ConfigLiveData)data;

            // With no data, progress is set to complete and storage is not reset.
            if (!valueData.HasData)
            {
                token.Progress.Report(1);
                return;
            }

            ResetConfig(token, typedTarget);

            ushort dpiInstance = 1;
            // The token is split across all items, non-storage ones included, so each item's index
            // matches its share.
            var tokens = token.Split(valueData.ItemData.Select(a => (uint)a.Data.Blocks.Count));
            for (int i = 0; i < valueData.ItemData.Count; i++)
            {
                // Only an exact StorageInstance descriptor is written. Since that flag is set,
                // WriteBlocks keeps all of its blocks.
                if (valueData.ItemData[i].Descriptor == DpiConfigInstanceDescriptor.StorageInstance)
                {
                    ConfigBlockDpiAdapter.WriteBlocks(tokens[i], typedTarget.Connection, typedTarget.PortNumber, typedTarget.IsVirtualDevice, dpiInstance, valueData.ItemData[i].Descriptor, valueData.ItemData[i].Data);
                }
                // dpiInstance advances for every item, written or not, so item i maps to instance
                // i + 1; the third item, for example, goes to instance 3.
                dpiInstance++;
            }

            token.Progress.Report(1);
        }
    }
}
