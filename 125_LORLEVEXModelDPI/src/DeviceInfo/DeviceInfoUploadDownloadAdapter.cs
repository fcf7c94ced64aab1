using System;
using System.Collections.Generic;
using System.Linq;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
    /// <summary>
    /// Adapter that moves a DPI drive's device info between the drive, parsed config data and live
    /// data records, for upload, config download and live download.
    /// </summary>
    public class DeviceInfoUploadDownloadAdapter : IUploadAdapter, IDownloadAdapter, ILiveDownloadAdapter
    {
        /// <summary>
        /// This is equal to the owner.
        /// </summary>
        public IDpiDeviceInfoClass Manager { get; private set; }

        /// <summary>
        /// Constructs the Device Info upload and download adapter for the DPI drive.
        /// </summary>
        /// <param name="owner">The device info object for the DPI drive.</param>
        public DeviceInfoUploadDownloadAdapter(IDpiDeviceInfoClass owner)
        {
            Manager = owner;
        }

        #region -- DownloadAdapter implementation --

        /// <summary>
        /// Gets the data that needs to be downloaded.
        /// </summary>
        /// <param name="requiredData">The config data that we have.</param>
        /// <param name="includeDefaultData">If true, we should download default data if we don't have any that is required.</param>
        /// <returns>list of the data that needs to be downloaded.</returns>
        public List<DpiConfigDataPieceDownload> GetDownloadData(DpiConfigParsedData requiredData, bool includeDefaultData)
        {
            // Only the user text is ever downloaded by this adapter; the list holds zero or one
            // entry.
            var ret = new List<DpiConfigDataPieceDownload>();

            // only get if not default, -or- shouldLoadDefaultData is true
            DpiConfigDataPieceDownload userTextInfo = GetUserTextDownload(requiredData, includeDefaultData);
            // A null piece means there is nothing to write, so the list comes back empty rather
            // than holding a null.
            if (userTextInfo.IsNotNull())
            {
                ret.Add(userTextInfo);
            }

            return ret;
        }


        #endregion

        #region -- UploadAdapter Implementation --

        /// <summary>
        /// Gets the total upload ratio needed to upload the specified data.
        /// </summary>
        /// <param name="token">The cancellation token.</param>
        /// <param name="recordTypes">The record types to upload.</param>
        /// <param name="blocksWillBeProvided">If false, this method will need to get the config blocks from the connection.
        /// If true, they will provided to the Upload method.</param>
        /// <returns>the upload ratio</returns>
        /// <exception cref="System.OperationCanceledException">Thrown if an operation is cancelled on the token.</exception>
        public uint GetUploadLoadRatio(TaskToken token, RecordTypes recordTypes, bool blocksWillBeProvided)
        {
            // The weights are relative units summed across adapters, not percentages. A supported
            // device asking for both record types returns 1 + 25 = 26; an unsupported one asking
            // for both returns 15.
            var progress = 0u;
            // An unsupported device only reads status text, device details and maybe the serial
            // number, so only DeviceConfiguration adds weight and ApplicationData adds nothing.
            if (!Manager.IsSupported)
            {
                if (recordTypes.HasFlag(RecordTypes.ConfigNvsData))
                {
                    progress += 15;
                }
            }
            else
            {
                if (recordTypes.HasFlag(RecordTypes.ConfigMetadata))
                {
                    // User Text BW
                    progress++;
                }

                if (recordTypes.HasFlag(RecordTypes.ConfigNvsData))
                {
                    // User Text, .4
                    // Support Bits, .5 (+.1)
                    // Extended Support Bits, .1
                    // Status Text, .1
                    // Device Details, .1
                    // Time Stamped Byte Count, .1
                    // Power Up Count .1
                    // CRC-16 .1 
                    // CRC-32 .1 
                    // Serial Number .1
                    // DOM .1
                    // HW Revision .05
                    // Firmware Revision .05
                    // Board Rev .01
                    // LogicStatusRedefinition .05
                    // TechSupportText1 .05 
                    // TechSupportText2 .05 
                    // LogicStatusRedefinition .05
                    progress += 25;
                }
            }

            return progress;
        }

        /// <summary>
        /// Gets the specified data from the drive.
        /// </summary>
        /// <param name="token">The cancellation token.</param>
        /// <param name="recordTypes">What type of records to read.</param>
        /// <param name="data">The structured config data. This will only be provided if blocksWillBeProvided was true when GetUploadLoad was called. If not provided, this will be null and the ConfigBlocks will need to be read from the connection.</param>
        /// <param name="utcTimeStamp">The timestamp to use for any new records.</param>
        /// <param name="updater">The object to record added records of data.</param>
        /// <exception cref="System.OperationCanceledException">Thrown if an operation is cancelled on the token.</exception>
        /// <exception cref="ArgumentNullException">If there is a item to be read from the drive and we have no ReadSource (should never happen as we check for supported)</exception>
        public void Upload(TaskToken token, RecordTypes recordTypes, DpiConfigParsedData data, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            // Collects values taken from already-parsed config blocks; it is only pushed to the
            // manager if something was actually filled in.
            var live = new DeviceInfoLiveData();
            live.RecordType = RecordTypes.ConfigMetadata;

            // Each entry pairs a readable source with the progress line shown while it is read.
            var toRead = new List<Tuple<IReadable, string>>();

            // check if we are a device that didn't support the device configuration service
            if (!Manager.IsSupported)
            {
                if (recordTypes.HasFlag(RecordTypes.ConfigNvsData))
                {
                    // spoof the read
                    AddToRead(Manager.StatusText, toRead);

                    // these values always should exist and should not require a data translator
                    // if ever a device is discovered that does not have one, we should remove the IStdDrive version
                    AddToRead(Manager.DeviceDetails, toRead);

                    if (Manager.SerialNumber.IsSupported)
                    {
                        AddToRead(Manager.SerialNumber, toRead);
                    }
                }
            }
            else
            {
                // allow partial nvs reads 
                if (recordTypes.HasFlag(RecordTypes.ConfigMetadata))
                {
                    // User text comes from the supplied config blocks when present, and is queued
                    // for a drive read only when those blocks lack it.
                    PrepUserText(data, live, toRead);
                }

                if (recordTypes.HasFlag(RecordTypes.ConfigNvsData))
                {
                    AddToRead(Manager.SupportBits, toRead);

                    if (Manager.ExtendedSupportBits.IsSupported)
                    {
                        AddToRead(Manager.ExtendedSupportBits, toRead);
                    }

                    AddToRead(Manager.StatusText, toRead);

                    // these values always should exist and should not require a data translator
                    // if ever a device is discovered that does not have one, we should remove the IStdDrive version
                    AddToRead(Manager.DeviceDetails, toRead);

                    if (Manager.SerialNumber.IsSupported)
                    {
                        AddToRead(Manager.SerialNumber, toRead);
                    }

                    if (Manager.DateOfManufacture.IsSupported)
                    {
                        AddToRead(Manager.DateOfManufacture, toRead);
                    }


                    if (Manager.LogicStatusRedefinition.IsSupported)
                    {
                        // Logic status redefinition is queued here and again below, so it can be
                        // read twice in one upload.
                        AddToRead(Manager.LogicStatusRedefinition, toRead);
                    }

                    if (Manager.TechSupportText1.IsSupported)
                    {
                        AddToRead(Manager.TechSupportText1, toRead);
                    }

                    if (Manager.TechSupportText2.IsSupported)
                    {
                        AddToRead(Manager.TechSupportText2, toRead);
                    }

                    if (Manager.LogicStatusRedefinition.IsSupported)
                    {
                        AddToRead(Manager.LogicStatusRedefinition, toRead);
                    }
                }
            }

            // if we have new data, set it
            if (recordTypes.HasFlag(RecordTypes.ConfigMetadata) && (!live.Equals(new DeviceInfoLiveData())))
            {
                // Comparing against a fresh instance skips the update when no user text was parsed
                // from the blocks.
                Manager.SetLiveData(live, SetLiveDataOptions.None, utcTimeStamp, updater);
            }

            if (toRead.Count > 0)
            {
                // All queued items go out in one batch after the live data is set, and partial
                // failures are retried.
                toRead.PartialReadAllRetry(token, Manager.Connection, updater);
            }
        }

        /// <summary>
        /// Preps the user text.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="liveData">The live data parameters.</param>
        /// <param name="toRead">To read list.</param>
        /// <exception cref="System.ArgumentNullException">if the user text is not found.</exception>
        private void PrepUserText(DpiConfigParsedData data, DeviceInfoLiveData liveData, List<Tuple<IReadable, string>> toRead)
        {
            bool expectUnicode;

            // The message identifies which config block holds the user text and whether its bytes
            // are Unicode.
            DpiConfigId userTextMessage = (DpiConfigId)UserTextDpiAdapter.GetReadMessage(Manager.UserText, out expectUnicode);

            DpiConfigDataPiece userTextData;
            if (data.TryGetDataPiece(userTextMessage, out userTextData))
            {
                int pos = 0;

                string parsed;
                // Parsing starts at offset 0 of the first matching block; pos is advanced by the
                // parser.
                Result parseResult = UserTextDpiAdapter.TryParseData(userTextData.Data.ToArray(), expectUnicode, ref pos, out parsed);
                if (!parseResult.IsSuccess())
                {
                    // #26667 - if we have any bad user text, and thus cfg data, take the first good one (as it's probably copied a few times)
                    if (Manager.CatalogData.BadCfgUserText)
                    {
                        // Only for catalogs flagged with bad config user text, the copies of the
                        // block are tried in order and the first one that parses is used.
                        foreach (DpiConfigDataPiece curConfig in data.GetAllDataPieces(userTextMessage))
                        {
                            pos = 0;
                            parseResult = UserTextDpiAdapter.TryParseData(curConfig.Data.ToArray(), expectUnicode, ref pos, out parsed);
                            if (parseResult.IsSuccess())
                            {
                                break;
                            }
                        }
                    }

                    // If no copy parsed, or the catalog is not flagged, this throws, so the upload
                    // stops rather than storing unparsed text.
                    parseResult.ThrowIfNotSuccess();
                }

                liveData.UserText = parsed;
            }
            else
            {
                // we don't have the correct user text, let's get it
                IChangingData userText = Manager.UserText;
                if (userText.ReadSource.IsNotNull())
                {
                    // Items without a read source are skipped silently, so nothing is queued for
                    // them.
                    toRead.Add(new Tuple<IReadable, string>(userText.ReadSource, userText.UploadingLine()));
                }
            }
        }

        /// <summary>
        /// Queues an item only when it has a read source, so unreadable items are skipped without
        /// error.
        /// </summary>
        private static void AddToRead(IChangingData changing, List<Tuple<IReadable, string>> toRead)
        {
            if (changing.ReadSource.IsNotNull())
            {
                toRead.Add(new Tuple<IReadable, string>(changing.ReadSource, changing.UploadingLine()));
            }
        }
        #endregion

        #region -- Utility --

        public DpiConfigDataPieceDownload GetUserTextDownload(DpiConfigParsedData requiredData, bool includeDefaultData)
        {
            IDpiUserTextValue userText = Manager.UserText;
            bool expectedUnicode = userText.IsUnicode;
            string newString = userText.Data.Value;

            // Builds the key from port, virtual flag and encoding so it matches the key used when
            // the blocks were uploaded.
            var configKey = (DpiConfigId)UserTextDpiAdapter.GetReadMessage(Manager.PortNumber, Manager.IsVirtualDevice, expectedUnicode);
            DpiConfigDataPiece currentData = null;

            // Returns null only when defaults are excluded, the block is absent and the new text
            // is empty after trimming nulls and whitespace. The TryGet call runs only when
            // defaults are excluded, so currentData stays null when they are included.
            if (!includeDefaultData && !requiredData.TryGetDataPiece(configKey, out currentData) && newString.TrimNullWhite() == string.Empty)
            {
                // no current data, no new data, don't need to write it
                return null;
            }

            byte[] newBytes;
            if (currentData.IsNotNull())
            {
                // Existing block bytes are passed so the new bytes are built from the current
                // block instead of from scratch.
                newBytes = UserTextDpiAdapter.GetBytes(newString, expectedUnicode, currentData.Data.ToArray());
            }
            else
            {
                newBytes = UserTextDpiAdapter.GetBytes(newString, expectedUnicode);
            }

            return new DpiConfigDataPieceDownload(configKey, newBytes, userText.DownloadingLine(), userText.ErrorWritingHeader(), userText.ErrorWritingMessage(newString));
        }

        #endregion

        #region -- ILiveDownloadAdapter --

        /// <summary>
        /// Live download costs a fixed single unit, matching the 1.0 progress reported at the end.
        /// </summary>
        public uint GetDownloadRatio(IDataManager target, RecordInfo data)
        {
            return 1;
        }

        public void Download(TaskToken token, IDataManager target, RecordInfo data)
        {
            var typedLiveData = (DeviceInfoLiveData)data;
            var targetGSVLM = (IDpiDeviceInfoClass)target;

            if (typedLiveData.UserText.IsNotNull())
            {
                // Null user text means none was captured, so the drive's text is left as it is.
                targetGSVLM.UserText.WriteSource.WriteRetry(token, typedLiveData.UserText, false);
            }

            token.Progress.Report(1.0);
        }
        #endregion
    }
}
