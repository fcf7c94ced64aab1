/*
 * Moves dynamic peripheral parameters between the model and the device. Each manager item names
 * configured and actual parameter numbers for a first, a second and a selector value. Those
 * numbers are looked up in the manager's Parameters table to find what to read or write.
 * GetDownloadData builds config pieces for a device download. GetUploadLoadRatio and Upload cover
 * reading config and/or actual values. GetDownloadRatio and Download write a live record's values
 * back through the target manager.
 */
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.DynamicPeripheral
{
    public class DynamicPeripheralUploadDownloadAdapter : IUploadAdapter, IDownloadAdapter, ILiveDownloadAdapter
    {
        public IDpiDynamicPeripheralClass Manager { get; }

        /// <summary>
        /// Leaves Manager null. GetDownloadRatio and Download take their manager from the target
        /// argument instead.
        /// </summary>
        public DynamicPeripheralUploadDownloadAdapter()
        {
        }

        public DynamicPeripheralUploadDownloadAdapter(IDpiDynamicPeripheralClass owner)
        {
            this.Manager = owner;
        }

        #region Download


        /// <summary>
        /// Retrieve a set of configuration ids that need to be written in a device download
        /// </summary>
        /// <param name="requiredData"></param>
        /// <param name="includeDefaultData"></param>
        /// <returns></returns>
        public List<DpiConfigDataPieceDownload> GetDownloadData(DpiConfigParsedData requiredData, bool includeDefaultData)
        {
            // The set keeps each parameter number once, even when items share numbers.
            HashSet<ushort> paramsToDownload = new HashSet<ushort>();

            var pieces = new List<DpiConfigDataPieceDownload>();

            foreach (var item in Manager.Items)
            {
                paramsToDownload.AddRange(Manager.Items.Select(a => a.FirstParameterNumber));

                paramsToDownload.AddRange(Manager.Items.Select(a => a.SecondParameterNumber));

                paramsToDownload.AddRange(Manager.Items.Select(a => a.SelectorParameterNumberConfig));
            }

            // Sorting yields download pieces in ascending parameter-number order.
            List<ushort> params2 = paramsToDownload.ToList();
            params2.Sort();

            foreach (var item in params2)
            {
                // Numbers with no parameter entry, such as an unused slot of 0 with no matching
                // entry, produce no piece.
                if (this.Manager.Parameters.Items.TryGetValue(item, out var pitem))
                {
                    DpiParameterData data = pitem.InternalValue.Data.Value;

                    // A parameter is written only if its current data differs from its default,
                    // unless includeDefaultData forces every found parameter in.
                    if (data != pitem.InternalValue.Default.Value || includeDefaultData)
                        pieces.Add(new DpiConfigDataPieceDownload((DpiConfigId)ParametersValueDpiAdapter.GetReadMessage((byte)0, false, pitem.Instance),
                            data.GetBytesToWrite(),
                            pitem.InternalValue.DownloadingLine(), pitem.InternalValue.ErrorWritingHeader(), pitem.InternalValue.ErrorWritingMessage(data.ToString())));
                }
            }


            return pieces;
        }

        #endregion

        public uint GetUploadLoadRatio(TaskToken token, RecordTypes recordTypes, bool blocksWillBeProvided)
        {
            // Unsupported managers report no work, matching Upload, which then reads nothing.
            if (!this.Manager.IsSupported)
                return 0;

            // Both flags may be set, in which case configured and actual numbers are combined in
            // one set.
            bool wantConfig = recordTypes.HasFlag(RecordTypes.ConfigNvsData);
            bool wantActuals = recordTypes.HasFlag(RecordTypes.VolatileData);

            HashSet<ushort> paramsToRead = new HashSet<ushort>();

            if (wantConfig)
            {
                paramsToRead.AddRange(Manager.Items.Select(a => a.FirstParameterNumber));

                paramsToRead.AddRange(Manager.Items.Select(a => a.SecondParameterNumber));

                paramsToRead.AddRange(Manager.Items.Select(a => a.SelectorParameterNumberConfig));
            }

            if (wantActuals)
            {
                paramsToRead.AddRange(Manager.Items.Select(a => a.FirstActualParameterNumber));

                paramsToRead.AddRange(Manager.Items.Select(a => a.SecondActualParameterNumber));

                paramsToRead.AddRange(Manager.Items.Select(a => a.SelectorParameterNumberActual));
            }

            // Zero marks an unused slot, so it is not counted. For example, an item with First=10,
            // Second=0 and Selector=10 counts as 1 when only config is wanted.
            paramsToRead.Remove(0);

            return (uint)paramsToRead.Count;
        }

        public void Upload(TaskToken token, RecordTypes recordTypes, DpiConfigParsedData data, System.DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            if (!this.Manager.IsSupported)
                return;

            bool wantConfig = recordTypes.HasFlag(RecordTypes.ConfigNvsData);
            bool wantActuals = recordTypes.HasFlag(RecordTypes.VolatileData);

            HashSet<ushort> paramsToRead = new HashSet<ushort>();

            if (wantConfig)
            {
                paramsToRead.AddRange(Manager.Items.Select(a => a.FirstParameterNumber));

                paramsToRead.AddRange(Manager.Items.Select(a => a.SecondParameterNumber));

                paramsToRead.AddRange(Manager.Items.Select(a => a.SelectorParameterNumberConfig));
            }

            if (wantActuals)
            {
                paramsToRead.AddRange(Manager.Items.Select(a => a.FirstActualParameterNumber));

                paramsToRead.AddRange(Manager.Items.Select(a => a.SecondActualParameterNumber));

                paramsToRead.AddRange(Manager.Items.Select(a => a.SelectorParameterNumberActual));
            }

            // Each found parameter contributes its read source. Numbers without an entry are
            // skipped.
            List<IReadable> toRead = new List<IReadable>();

            foreach (var item in paramsToRead)
            {
                if (this.Manager.Parameters.Items.TryGetValue(item, out var pitem))
                    toRead.Add(pitem.InternalValue.ReadSource);
            }

            // The connection and the updater let the partial read record what it obtained into the
            // updated data set.
            toRead.PartialReadAllRetry(token, this.Manager.Connection, updater);
        }

        #region ILiveDownloadAdapter implementation

        public uint GetDownloadRatio(IDataManager target, RecordInfo data)
        {
            // The manager comes from the target, not from Manager, so this works with the
            // parameterless constructor.
            IDpiDynamicPeripheralClass dpm = (IDpiDynamicPeripheralClass)target;

            DynamicPeripheralLiveData dataM = (DynamicPeripheralLiveData)data;

            if (dpm.IsSupported)
            {
                // The estimate is two units per port in the record. For example, 3 ports give 6,
                // regardless of how many values each port holds.
                uint rate = (uint)dataM.Items.Count * 2;
                return rate;
            }

            return 0;
        }

        public void Download(TaskToken token, IDataManager target, RecordInfo data)
        {
            IDpiDynamicPeripheralClass dpm = (IDpiDynamicPeripheralClass)target;
            DynamicPeripheralLiveData dataM = (DynamicPeripheralLiveData)data;

            if (!dpm.IsSupported)
                return;

            // Writes are gathered first so that their total is known before progress is reported.
            List<System.Action> actions = new List<System.Action>();

            // Only ports that the target manager knows are written. Record entries for other ports
            // are ignored.
            foreach (IDpiDynamicPeripheralItem item in dpm.Items)
            {
                if (dataM.Items.TryGetValue(item.PortNumber, out DynamicPeripheralLiveItemData itemData))
                {
                    // A null value means "no change", which is how RemoveIdenticalInformation
                    // marks values to skip, so nothing is written for it.
                    if (itemData.FirstSelectionParameterValue.HasValue)
                    {
                        if (dpm.Parameters.Items.TryGetValue(item.FirstParameterNumber, out IDpiParameterItem firstParameterItem))
                        {
                            // Each lambda captures its own per-iteration itemData and parameter
                            // item, so the deferred writes use the right port's values.
                            actions.Add(() =>
                            {
                                // GetInternalValue converts the record's value into the
                                // parameter's internal form before the retrying write.
                                firstParameterItem.InternalValue.WriteSource.WriteRetry(token, firstParameterItem.GetInternalValue(itemData.FirstSelectionParameterValue.Value));
                            });
                        }
                    }

                    if (itemData.SecondSelectionParameterValue.HasValue)
                    {
                        if (dpm.Parameters.Items.TryGetValue(item.SecondParameterNumber, out IDpiParameterItem secondParameterItem))
                        {
                            actions.Add(() =>
                            {
                                secondParameterItem.InternalValue.WriteSource.WriteRetry(token, secondParameterItem.GetInternalValue(itemData.SecondSelectionParameterValue.Value));
                            });
                        }
                    }

                    if (itemData.SelectorParameterValue.HasValue)
                    {
                        if (dpm.Parameters.Items.TryGetValue(item.SelectorParameterNumberConfig, out IDpiParameterItem selectorParameterItem))
                        {
                            actions.Add(() =>
                            {
                                selectorParameterItem.InternalValue.WriteSource.WriteRetry(token, selectorParameterItem.GetInternalValue(itemData.SelectorParameterValue.Value));
                            });
                        }
                    }
                }
            }

            // Progress is reported as the fraction done before each write. For example, 4 writes
            // report 0, 0.25, 0.5 and 0.75, then 1. With no writes, the loop is skipped and only 1
            // is reported, so there is no division by zero.
            for (int i = 0; i < actions.Count; i++)
            {
                token.Progress.Report(i * 1.0 / actions.Count);

                actions[i]();
            }

            token.Progress.Report(1);
        }

        #endregion
    }
}
