/*
 * Moves a drive's parameter set between the device and configuration data in three directions:
 * building download pieces from the current items, uploading into live data or queued reads, and
 * writing captured live data back to a target. GetDownloadData walks every item under its lock and
 * emits a link piece or, for unlinked items, a value piece, with the password piece placed between
 * the links and the values. GetUploadLoadRatio and Upload share the lazily built
 * m_requiredParameters set; only GetUploadLoadRatio fills it, so it must run before Upload reaches
 * the piecemeal path. Download turns live data into deferred writes, in the order config data,
 * remaining links, remaining values, password, and then runs them while reporting progress.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LORLEVEX.Model.DPI.Parameters
{
    /// <summary>
    /// Adapts one parameter class to the upload, download and live download interfaces, and reads
    /// everything through Manager.
    /// </summary>
    public class ParametersUploadDownloadAdapter : IUploadAdapter,
                                                   IDownloadAdapter,
                                                   Core.ILiveDownloadAdapter
    {
        #region Properties

        /// <summary>
        /// Source of the items, password, connection, support flags and owner config that every
        /// method here reads.
        /// </summary>
        public IDpiParametersClass Manager { get; private set; }

        #endregion

        #region Setup

        public ParametersUploadDownloadAdapter(IDpiParametersClass owner)
        {
            Manager = owner;
        }

        #endregion

        #region IDownloadAdapter Members

        /// <summary>
        /// Returns link pieces first, then the password, then value pieces, because value pieces
        /// are gathered in a separate list and appended last. When includeDefaultData is false, a
        /// piece is included only if it differs from its default or requiredData already holds its
        /// id.
        /// </summary>
        public List<DpiConfigDataPieceDownload> GetDownloadData(DpiConfigParsedData requiredData, bool includeDefaultData)
        {
            List<DpiConfigDataPieceDownload> data = new List<DpiConfigDataPieceDownload>();

            List<DpiConfigDataPieceDownload> bitsArrayValueData = new List<DpiConfigDataPieceDownload>();

            bool linksSupported = Manager.IsLinksSupported;

            foreach (IDpiParameterItem item in Manager.Items.Values)
            {
                var linkConfigId = (DpiConfigId)ParametersLinkDpiAdapter.GetReadMessage(item);
                var valueConfigId = (DpiConfigId)ParametersValueDpiAdapter.GetReadMessage(item);

                lock (item.ItemSyncRoot)
                {
                    Datum<ushort> linkData;

                    // When links are unsupported or the item cannot be a link sink, a zero link is
                    // substituted, so the item always falls through to the value check below.
                    if (linksSupported && !item.Descriptor.HasFlag(DpiParameterDescriptor.NotALinkSink))
                    {
                        linkData = item.Link.Data;

                        // A link piece is emitted when defaults are requested, when the link
                        // differs from its default, or when the parsed data names this id. For
                        // example, link 5 with default 0 is sent, while link 0 with default 0 that
                        // is not required is skipped.
                        if (includeDefaultData || (linkData.Value != item.Link.Default.Value || requiredData.Contains(linkConfigId)))
                        {
                            data.Add(new DpiConfigDataPieceDownload(linkConfigId,
                                                                    ParametersLinkDpiAdapter.GetBytes(linkData.Value),
                                                                    ((IChangingData)item.Link).DownloadingLine(),
                                                                    StdDrive.DescriptionHelper.ErrorWritingHeader(item.Link),
                                                                    StdDrive.DescriptionHelper.ErrorWritingMessage(item.Link, linkData.String)));
                        }
                    }
                    else
                    {
                        linkData = new Datum<ushort>(0, string.Empty, DateTime.MinValue);
                    }

                    // A nonzero link means no value piece is produced for this item. Link 0,
                    // whether real or substituted, lets the value be considered, for example link
                    // 0 with value 120 may still send 120.
                    if (linkData.Value == 0)
                    {
                        var valueData = GetValueConfigPart(item, requiredData, includeDefaultData);

                        if (valueData != null) bitsArrayValueData.Add(valueData);
                    }
                }
            }

            AddPasswordToDownloadData(data, includeDefaultData, requiredData);
            data.AddRange(bitsArrayValueData);

            return data;
        }

        /// <summary>
        /// Returns null for items that are not config parameters, or when the value is judged to be
        /// a default that need not be sent.
        /// </summary>
        private DpiConfigDataPieceDownload GetValueConfigPart(IDpiParameterItem item, DpiConfigParsedData requiredData, bool includeDefaultData)
        {
            if (!item.IsConfigParameter) return null;

            var configId = GetValueConfigId(item);
            var data = item.InternalValue.Data.Value;

            // The piece is skipped only when every condition holds. Any one of these keeps it:
            // defaults requested, a value differing from the offline default, the
            // CurrentValueIsDefault flag, a match with the reference instance,
            // AlwaysUploadAndDownload, or the id being required.
            if (!includeDefaultData &&
                data == item.DefaultInternalData.OfflineDefault.Value &&
                !item.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.CurrentValueIsDefault) &&
                item.Instance != item.DefaultInternalData.RefParameterInstance &&
                !item.Descriptor.HasFlag(DpiParameterDescriptor.AlwaysUploadAndDownload) &&
                !requiredData.Contains(configId))
            {
                return null;
            }

            return new DpiConfigDataPieceDownload(configId,
                                                  data.GetBytesToWrite(),
                                                  ((IChangingData)item.ScaledValue).DownloadingLine(),
                                                  StdDrive.DescriptionHelper.ErrorWritingHeader(item.ScaledValue),
                                                  StdDrive.DescriptionHelper.ErrorWritingMessage(item.ScaledValue, data.ToString()));
        }

        private DpiConfigId GetValueConfigId(IDpiParameterItem item)
        {
            return (DpiConfigId)ParametersValueDpiAdapter.GetReadMessage(item);
        }

        /// <summary>
        /// Adds the password straight to the main list, which at this point holds only link pieces,
        /// so the password lands between links and values.
        /// </summary>
        private void AddPasswordToDownloadData(List<DpiConfigDataPieceDownload> toDownload, bool includeDefaultData, DpiConfigParsedData requiredData)
        {
            var passwordValue = Manager.Password;

            if (passwordValue.IsSupported)
            {
                Datum<ushort> data = Manager.Password.Data;

                var passwordId = (DpiConfigId)ParametersPasswordDpiAdapter.GetReadMessage(passwordValue);

                // A password of zero counts as default and is left out unless defaults are
                // requested or its id is required.
                if (!includeDefaultData && data.Value == 0 && !requiredData.Contains(passwordId)) return;

                byte[] convertedData = ParametersPasswordDpiAdapter.GetBytes(data.Value);

                toDownload.Add(new DpiConfigDataPieceDownload(passwordId,
                                                              convertedData,
                                                              ((IChangingData)passwordValue).DownloadingLine(),
                                                              StdDrive.DescriptionHelper.ErrorWritingHeader(passwordValue),
                                                              StdDrive.DescriptionHelper.ErrorWritingMessage(passwordValue, data.String)));
            }
        }
        #endregion

        #region IUploadAdapter members

        #region Private members

        /// <summary>
        /// Null until InitializeRequiredParameters runs. It then holds the instance numbers whose
        /// value attribute appears in the owner's config data, and it is built once and not
        /// rebuilt.
        /// </summary>
        private HashSet<int> m_requiredParameters;

        #endregion

        /// <summary>
        /// Counts units of upload work: one for a supported password and at most one per item. It
        /// returns 0 when the class is unsupported and fills m_requiredParameters as a side effect.
        /// </summary>
        public uint GetUploadLoadRatio(TaskToken token, RecordTypes recordTypes, bool blocksWillBeProvided)
        {
            if (!Manager.IsSupported) return 0;

            InitializeRequiredParameters();

            uint total = 0;

            // Config items are counted only when blocks will not be provided, since Upload parses
            // blocks without queuing reads. For ConfigNvsData plus VolatileData with blocks
            // provided, only non-config items and the password are counted.
            bool willUploadFromConfig = !blocksWillBeProvided && recordTypes.HasFlag(RecordTypes.ConfigNvsData);
            bool willUploadNormally = recordTypes.HasFlag(RecordTypes.VolatileData);

            if (Manager.Password.IsSupported) total++;

            foreach (IDpiParameterItem item in Manager.Items.Values)
            {
                // The else-if means an item matching both the config and the volatile rule is
                // counted once.
                if (willUploadFromConfig && IsParameterToUploadInConfig(item))
                {
                    total++;
                }

                else if (willUploadNormally && !item.IsConfigParameter)
                {
                    total++;
                }
            }

            return total;
        }

        /// <summary>
        /// Parses the password and parameters from parsed blocks into liveData and queues device
        /// reads for whatever the blocks do not cover. It applies liveData to Manager first and
        /// then runs the reads.
        /// </summary>
        public void Upload(TaskToken token, RecordTypes recordTypes, DpiConfigParsedData data, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            if (!Manager.IsSupported)
            {
                return;
            }

            ParameterLiveData liveData = new ParameterLiveData();
            // The live data is tagged as config data even when only volatile data was requested.
            liveData.RecordType = RecordTypes.ConfigNvsData;

            var toRead = new List<Tuple<IReadable, string>>();

            if (recordTypes.HasFlag(RecordTypes.ConfigNvsData))
            {
                PrepPasswordUpload(data, liveData, toRead);
            }

            RecordTypes remainingData = recordTypes;

            // Parsed blocks satisfy the config part, so ConfigNvsData is cleared and the piecemeal
            // pass then reads only volatile items.
            if (data.ConfigData.Count > 0)
            {
                UpdateParametersLiveDataFromBlocks(data, liveData);
                remainingData &= ~RecordTypes.ConfigNvsData;
            }

            if ((remainingData & (RecordTypes.ConfigNvsData | RecordTypes.VolatileData)) != 0)
            {
                UpdateParametersPiecemeal(remainingData, toRead);
            }

            // liveData is applied only if something was filled in, which is tested by comparing it
            // with a fresh empty instance.
            if (recordTypes.HasFlag(RecordTypes.ConfigNvsData) && !liveData.Equals(new ParameterLiveData()))
            {
                Manager.SetLiveData(liveData, SetLiveDataOptions.None, utcTimeStamp, updater);
            }

            // Queued reads run after the live data is set. This covers the password when it is
            // absent from the blocks, and piecemeal items.
            if (toRead.Count > 0)
            {
                toRead.PartialReadAllRetry(token, Manager.Connection, updater);
            }
        }

        private void InitializeRequiredParameters()
        {
            // The set is built only once, and later calls return at once.
            if (!m_requiredParameters.IsNull()) return;

            HashSet<int> required = new HashSet<int>();

            var config = Manager.Owner.Config;

            if (config.IsSupported)
            {
                // This message is used only for its AttributeNumber, which picks out value
                // attributes among the config pieces.
                var fromMessage = ParametersValueDpiAdapter.GetReadMessage(0, false, 1);

                foreach (DpiConfigDataPiece dataPiece in config.OrderDependentData.GetAllNormalData(3))
                {
                    var location = dataPiece.Location;

                    // Instance 0 is skipped, and only pieces at the value attribute mark an
                    // instance as required.
                    if (location.InstanceNumber > 0)
                    {
                        if (location.AttributeNumber == fromMessage.AttributeNumber)
                        {
                            required.Add(location.InstanceNumber);
                        }
                    }
                }
            }

            m_requiredParameters = required;
        }

        /// <summary>
        /// Returns false only for a non-config item flagged NotALinkSink, without
        /// AlwaysUploadAndDownload, and not in the required set. Every item that can be a link sink
        /// is uploaded with config.
        /// </summary>
        private bool IsParameterToUploadInConfig(IDpiParameterItem item)
        {
            if (item.IsConfigParameter) return true;
            if (item.Descriptor.HasFlag(DpiParameterDescriptor.AlwaysUploadAndDownload)) return true;
            if (m_requiredParameters.Contains(item.Instance)) return true;
            if (!item.Descriptor.HasFlag(DpiParameterDescriptor.NotALinkSink)) return true;

            return false;
        }

        /// <summary>
        /// Takes the password from parsed data when its id is present. Otherwise it queues a read
        /// of the password, if it has a read source.
        /// </summary>
        private void PrepPasswordUpload(DpiConfigParsedData data, ParameterLiveData liveData, List<Tuple<IReadable, string>> toRead)
        {
            if (!Manager.Password.IsSupported) return;

            DpiConfigDataPiece passwordData;
            var passwordId = (DpiConfigId)ParametersPasswordDpiAdapter.GetReadMessage(Manager.Password);

            ushort password;

            if (data.TryGetDataPiece(passwordId, out passwordData))
            {
                int attributesProcessed = 0;
                // Parse failure throws, which aborts the whole Upload.
                ParametersPasswordDpiAdapter.TryParseData(passwordData.Data.ToArray(), ref attributesProcessed, out password)
                                            .ThrowIfNotSuccess();

                liveData.Password = password;
            }
            else
            {
                var read = Manager.Password;

                if (read.ReadSource.IsNotNull()) toRead.Add(Tuple.Create(read.ReadSource, read.UploadingLine()));
            }
        }

        /// <summary>
        /// Fills liveData.Parameters from the link and value pieces of the parsed blocks. An entry
        /// is created per instance on first sight, so link and value for instance 7 share one
        /// entry.
        /// </summary>
        private void UpdateParametersLiveDataFromBlocks(DpiConfigParsedData data, ParameterLiveData liveData)
        {
            if (Manager.Items.Count == 0) return;

            var configData = data.GetAllNormalData(3);

            IDpiParameterItem sampleParameter = Manager.Items.Values.First();

            // Attribute numbers come from the first item only, so every item is treated as using
            // the same link and value attributes.
            byte linkAttributeNumber = ParametersLinkDpiAdapter.GetReadMessage(sampleParameter).AttributeNumber;

            byte valueAttributeNumber = ParametersValueDpiAdapter.GetReadMessage(sampleParameter).AttributeNumber;

            foreach (var dataPiece in configData)
            {
                ushort instance = dataPiece.Location.InstanceNumber;

                // Instance 0 is skipped. Pieces whose attribute matches neither link nor value are
                // ignored.
                if (instance != 0)
                {
                    if (dataPiece.Location.AttributeNumber == linkAttributeNumber)
                    {
                        ParameterLiveItemData toModify;

                        if (!liveData.Parameters.TryGetValue(instance, out toModify))
                        {
                            toModify = new ParameterLiveItemData();
                            liveData.Parameters[instance] = toModify;
                        }

                        int attributesProcessed = 0;

                        ushort link;

                        ParametersLinkDpiAdapter.TryParseData(dataPiece.Data.ToArray(), ref attributesProcessed, out link)
                                                .ThrowIfNotSuccess();

                        toModify.Link = link;
                    }

                    else if (dataPiece.Location.AttributeNumber == valueAttributeNumber)
                    {
                        ParameterLiveItemData toModify;

                        if (!liveData.Parameters.TryGetValue(instance, out toModify))
                        {
                            toModify = new ParameterLiveItemData();
                            liveData.Parameters[instance] = toModify;
                        }

                        uint value;

                        ParametersValueDpiAdapter.TryParseData(dataPiece.Data.ToArray(), out value)
                                                 .ThrowIfNotSuccess();

                        toModify.Value = value;
                    }
                }
            }
        }

        /// <summary>
        /// Queues a full online read for each selected item that has a read source.
        /// </summary>
        private void UpdateParametersPiecemeal(RecordTypes recordTypes, List<Tuple<IReadable, string>> toRead)
        {
            var uploadNormal = recordTypes.HasFlag(RecordTypes.VolatileData);
            var uploadConfig = recordTypes.HasFlag(RecordTypes.ConfigNvsData);

            foreach (var item in Manager.Items.Values)
            {
                // Uses the same selection as GetUploadLoadRatio, and relies on
                // m_requiredParameters having been built there.
                if ((uploadConfig && IsParameterToUploadInConfig(item)) ||
                    (uploadNormal && !item.IsConfigParameter))
                {
                    var param = item.OnlineReadFull;

                    if (param.ReadSource.IsNotNull())
                    {
                        toRead.Add(Tuple.Create(param.ReadSource, param.UploadingLine()));
                    }
                }
            }
        }
        #endregion

        #region ILiveDownloadAdapter Members


        /// <summary>
        /// Counts one unit per live parameter entry plus one for the password, whether or not a
        /// password is present.
        /// </summary>
        public uint GetDownloadRatio(Core.IDataManager target, RecordInfo data)
        {
            return (uint)(((ParameterLiveData)data).Parameters.Count + 1);
        }

        /// <summary>
        /// Converts live data into deferred write actions, using accountedFor so each class,
        /// instance and attribute is written at most once, then executes them in order.
        /// </summary>
        public void Download(TaskToken token, IDataManager target, RecordInfo data)
        {
            // Class and attribute numbers are read from sample messages so they can be compared
            // with config locations.
            var valueReading = ParametersValueDpiAdapter.GetReadMessage(0, false, 1);

            byte classNumber = valueReading.ClassNumber;
            byte valueAttributeNumber = valueReading.AttributeNumber;
            byte linkAttributeNumber = ParametersLinkDpiAdapter.GetReadMessage(0, false, 1).AttributeNumber;

            var myData = (ParameterLiveData)data;
            var myTarget = (IDpiParametersClass)target;

            List<Action> toWrite = new List<Action>();

            var accountedFor = new HashSet<DpiConfigId>();

            var configData = myTarget.Owner.Config.OrderDependentData;

            // The first pass follows the order of the target's config data, so writes listed there
            // go first and in that order.
            if (configData.IsNotNull())
            {
                foreach (DpiConfigDataPiece entry in configData.ConfigData)
                {
                    ushort instance = entry.Location.InstanceNumber;

                    if (entry.Location.ClassNumber == classNumber && instance != 0)
                    {
                        ParameterLiveItemData dataToWrite;

                        if (myData.Parameters.TryGetValue(entry.Location.InstanceNumber, out dataToWrite))
                        {
                            // Add returns false for a location already handled, so a duplicate
                            // location in config data writes only once.
                            if (accountedFor.Add(entry.Location))
                            {
                                if (entry.Location.AttributeNumber == valueAttributeNumber)
                                {
                                    if (dataToWrite.Value.IsNotNull())
                                    {
                                        // Conversion to the internal value happens now, and the
                                        // write itself is deferred into the list.
                                        var converted = myTarget.Items[instance].GetInternalValue(dataToWrite.Value.Value);

                                        toWrite.Add(
                                            () =>
                                            {
                                                myTarget.Items[instance].InternalValue.WriteSource.WriteRetry(token, converted);
                                            }
                                        );
                                    }
                                }
                                else if (entry.Location.AttributeNumber == linkAttributeNumber)
                                {
                                    if (dataToWrite.Link.IsNotNull())
                                    {
                                        var converted = dataToWrite.Link.Value;

                                        toWrite.Add(
                                            () =>
                                            {
                                                myTarget.Items[instance].Link.WriteSource.WriteRetry(token, converted);
                                            }
                                        );
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The second pass writes links that config data did not cover, and only for instances
            // present in the target.
            foreach (var entry in myData.Parameters)
            {
                ushort instance = entry.Key;

                if (entry.Value.Link.IsNotNull() && myTarget.Items.ContainsKey(instance))
                {
                    DpiConfigId linkTarget = new DpiConfigId(classNumber, instance, linkAttributeNumber);

                    if (accountedFor.Add(linkTarget))
                    {
                        var converted = entry.Value.Link.Value;

                        toWrite.Add(
                            () =>
                            {
                                myTarget.Items[instance].Link.WriteSource.WriteRetry(token, converted);
                            }
                        );
                    }
                }
            }

            // Values not yet written follow all links, and only for instances the target contains.
            foreach (var entry in myData.Parameters)
            {
                ushort instance = entry.Key;

                if (entry.Value.Value.IsNotNull() && myTarget.Items.ContainsKey(instance))
                {
                    DpiConfigId valueTarget = new DpiConfigId(classNumber, instance, valueAttributeNumber);

                    if (accountedFor.Add(valueTarget))
                    {
                        var converted = myTarget.Items[instance].GetInternalValue(entry.Value.Value.Value);

                        toWrite.Add(
                            () =>
                            {
                                myTarget.Items[instance].InternalValue.WriteSource.WriteRetry(token, converted);
                            }
                        );
                    }
                }
            }

            // The password is written last, and only if the live data has one and the target
            // supports it.
            if (myData.Password.IsNotNull() && myTarget.Password.IsSupported)
            {
                var toConvert = myData.Password.Value;

                toWrite.Add(
                    () =>
                    {
                        myTarget.Password.WriteSource.WriteRetry(token, toConvert);
                    }
                );
            }

            for (int i = 0; i < toWrite.Count; i++)
            {
                // Progress is reported before each write as i divided by count. With 4 writes the
                // reports are 0, 0.25, 0.5 and 0.75, and then 1 after the loop.
                token.Progress.Report((1.0 * i) / toWrite.Count);
                toWrite[i]();
            }

            token.Progress.Report(1);
        }

        #endregion
    }
}
