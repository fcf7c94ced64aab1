/*
 * Moves the device language between the device's configuration blocks, the live cache and the
 * device. Upload takes the current language from a parsed configuration block, either from the
 * language attribute itself or from the value of the linked parameter, and stores it as live data
 * through the manager. Anything not found there is read straight from the device. Download builds
 * the configuration piece that carries the current language, or writes a live record's language to
 * the device. The manager given to the constructor supplies the port, virtual flag, connection and
 * language state for every step.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.StdDrive;
using LanguageAttribute = LORLEVEX.Model.StdDrive.StdDriveLanguage;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;

namespace LORLEVEX.Model.DPI.DeviceLanguage
{
    public class DeviceLanguageUploadDownloadAdapter : IUploadAdapter, IDownloadAdapter, ILiveDownloadAdapter
    {
        #region Properties

        public IDpiDeviceLanguageClass Manager { get; private set; }

        #endregion

        #region Constructor

        public DeviceLanguageUploadDownloadAdapter(IDpiDeviceLanguageClass owner)
        {
            Manager = owner;
        }
        #endregion

        #region Methods
        #region Upload

        /// <summary>
        /// Counts one unit for ConfigNvsData only when blocks will not be provided, and one for
        /// Database; for example both flags without blocks give 2, both with blocks give 1, and an
        /// unsupported device gives 0.
        /// </summary>
        public uint GetUploadLoadRatio(TaskToken token, RecordTypes recordTypes, bool blocksWillBeProvided)
        {
            if (!Manager.IsSupported) { return 0; }

            uint ratio = 0;

            if (recordTypes.HasFlag(RecordTypes.ConfigNvsData))
            {
                if (!blocksWillBeProvided) { ratio++; }
            }

            if (recordTypes.HasFlag(RecordTypes.Database))
            {
                ratio++;
            }

            return ratio;
        }

        public void Upload(TaskToken token, RecordTypes recordTypes, DpiConfigParsedData data, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            if (!Manager.IsSupported) { return; }

            DeviceLanguageLiveData liveData = new DeviceLanguageLiveData();
            liveData.RecordType = RecordTypes.ConfigNvsData;

            List<Tuple<IReadable, string>> toRead = new List<Tuple<IReadable, string>>();

            if (recordTypes.HasFlag(RecordTypes.ConfigNvsData)) { PrepLanguage(data, liveData, toRead); }

            // The record is pushed to the cache only when it differs, by Equals, from a newly
            // built record; otherwise the cached data is left as it is.
            if (recordTypes.HasFlag(RecordTypes.ConfigNvsData) && (!liveData.Equals(new DeviceLanguageLiveData())))
            {
                Manager.SetLiveData(liveData, SetLiveDataOptions.None, utcTimeStamp, updater);
            }

            // Reads queued for items missing from the blocks run after the cache update, with
            // retry, over the manager's connection.
            if (toRead.Count > 0)
            {
                toRead.PartialReadAllRetry(token, Manager.Connection, updater);
            }
        }

        private void PrepLanguage(DpiConfigParsedData data, DeviceLanguageLiveData liveData, List<Tuple<IReadable, string>> toRead)
        {
            // The language attribute's read message also serves as the key for finding its data
            // piece in the parsed configuration.
            DpiConfigId config = (DpiConfigId)DeviceLanguageLanguageDpiAdapter.GetReadMessage(Manager.Port.Number, Manager.IsVirtualDevice);
            DpiConfigDataPiece piece;

            bool added = false;
            if (data.TryGetDataPiece(config, out piece))
            {
                int start = 0;
                // Parsing starts at index 0 of the piece; a malformed piece throws rather than
                // falling back to the parameter or to a device read.
                DeviceLanguageLanguageDpiAdapter.TryParseData(piece.Data.ToArray(), ref start, out LanguageAttribute language).ThrowIfNotSuccess();
                liveData.Language = language;
                added = true;
            }
            else if (Manager.Language.Parameter.IsNotNull())
            {
                // When the attribute piece is absent, the language may be carried by the linked
                // parameter; its raw numeric value is mapped to a language by the language item.
                config = (DpiConfigId)ParametersValueDpiAdapter.GetReadMessage((IDpiBasicParameterItem)Manager.Language.Parameter);
                if (data.TryGetDataPiece(config, out piece))
                {
                    ParametersValueDpiAdapter.TryParseData(piece.Data.ToArray(), out uint value).ThrowIfNotSuccess();
                    LanguageAttribute language = Manager.Language.GetLanguageValueForParameterValue(value);
                    liveData.Language = language;
                    added = true;
                }
            }

            // Neither source was in the blocks, so the language is queued for a direct read,
            // labelled with its uploading line, provided it has a read source.
            if (!added)
            {
                IChangingData source = Manager.Language;
                if (source.ReadSource.IsNotNull())
                { toRead.Add(new Tuple<IReadable, string>(source.ReadSource, source.UploadingLine())); }
            }
        }
        #endregion
        #region Download

        public List<DpiConfigDataPieceDownload> GetDownloadData(DpiConfigParsedData requiredData, bool includeDefaultData)
        {
            List<DpiConfigDataPieceDownload> pieces = new List<DpiConfigDataPieceDownload>();

            // The list holds zero or one piece, and none when the language cannot be changed.
            DpiConfigDataPieceDownload download = GetDeviceLanguageDownload(requiredData, includeDefaultData);
            if (download.IsNotNull()) { pieces.Add(download); }

            return pieces;
        }

        private DpiConfigDataPieceDownload GetDeviceLanguageDownload(DpiConfigParsedData requiredData, bool includeDefaultData)
        {
            if (!Manager.Language.SupportsLanguageChange) { return null; }

            DpiConfigId config = (DpiConfigId)DeviceLanguageLanguageDpiAdapter.GetReadMessage(Manager.PortNumber, Manager.IsVirtualDevice);

            var source = Manager.Language.Data;
            // The current value is encoded as one byte and keyed by the same attribute message
            // that upload uses.
            Byte[] bytes = DeviceLanguageLanguageDpiAdapter.GetBytes(source.Value);

            return new DpiConfigDataPieceDownload(config, bytes, Manager.Language.DownloadingLine(), Manager.Language.ErrorWritingHeader(), Manager.Language.ErrorWritingMessage(source.String));
        }

        public uint GetDownloadRatio(IDataManager target, RecordInfo data)
        {
            // Fixed at one unit, matching the single write that Download performs at most.
            return 1;
        }

        public void Download(TaskToken token, IDataManager target, RecordInfo data)
        {
            DeviceLanguageLiveData deviceLanguageValue = (DeviceLanguageLiveData)data;
            IDpiDeviceLanguageClass manager = (IDpiDeviceLanguageClass)target;

            // A record without a language writes nothing; otherwise the value is written with
            // retry through the language's write source.
            if (deviceLanguageValue.Language.HasValue)
            { manager.Language.WriteSource.WriteRetry(token, deviceLanguageValue.Language.Value, false); }
        }
        #endregion
        #endregion
    }
}
