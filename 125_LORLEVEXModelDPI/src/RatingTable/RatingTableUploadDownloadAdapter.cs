/*
 * Moves rating table data between a parsed DPI configuration, the module's live record and the
 * device. Upload builds a RatingTableLiveData record, taking the rating code from the header block
 * and the options from the rating options message, then sets it on the manager and queues a device
 * read of the rating source when either piece is missing. GetDownloadData builds the options
 * message from the manager's current datum. The live Download writes a FullRatingData to the write
 * source, keeping the device's current rating code when the record lacks one. Every path except
 * the live one does nothing when the manager is not supported.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LORLEVEX.Model.DPI.RatingTable
{
    public class RatingTableUploadDownloadAdapter : IUploadAdapter, IDownloadAdapter, ILiveDownloadAdapter
    {
        #region Properties

        /// <inheritdoc />
        public IDpiRatingTableClass Manager { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructs a new upload download adapter with the specified managing class.
        /// </summary>
        public RatingTableUploadDownloadAdapter(IDpiRatingTableClass owner)
        {
            Manager = owner;
        }

        #endregion

        #region Operations

        #region Upload

        /// <inheritdoc />
        public uint GetUploadLoadRatio(TaskToken token, RecordTypes recordTypes, bool blocksWillBeProvided)
        {
            if (!Manager.IsSupported)
            {
                return 0;
            }

            // The result is 2 only when ConfigNvsData is requested and blocksWillBeProvided is
            // false; every other case gives 0.
            uint result = 0;
            if (recordTypes.HasFlag(RecordTypes.ConfigNvsData) && !blocksWillBeProvided)
            {
                result += 2;
            }

            return result;
        }

        /// <inheritdoc />
        public void Upload(TaskToken token, RecordTypes recordTypes, DpiConfigParsedData data, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            if (!Manager.IsSupported)
            {
                return;
            }


            // Load the task live record with the provided data.
            RatingTableLiveData liveData = new RatingTableLiveData();
            liveData.RecordType = recordTypes;
            // Filled by PrepRatingData with reads for data the configuration could not supply, and
            // run at the end.
            List<Tuple<IReadable, string>> toRead = new List<Tuple<IReadable, string>>();

            if (recordTypes.HasFlag(RecordTypes.ConfigNvsData))
            {
                PrepRatingData(data, liveData, toRead);
            }

            // Set the record on the module.
            if (recordTypes.HasFlag(RecordTypes.ConfigNvsData) && !liveData.Equals(new RatingTableLiveData()))
            {
                // Set only when preparation filled in at least one field; a record still equal to
                // a freshly constructed one carries nothing.
                Manager.SetLiveData(liveData, default(SetLiveDataOptions), utcTimeStamp, updater);
            }

            // Perform remaining reads if we have any.
            if (toRead.Count > 0)
            {
                // A read is queued only when a piece was missing and the manager has a read
                // source.
                toRead.PartialReadAllRetry(token, Manager.Connection, updater);
            }
        }

        private void PrepRatingData(DpiConfigParsedData data, RatingTableLiveData liveData, List<Tuple<IReadable, string>> toRead)
        {
            // One missing piece, rating code or options, is enough to queue a read of the whole
            // rating source.
            bool somethingNotFound = false;

            // always set rating code if available.
            if (data.ConfigData.Count > 0)
            {
                // Any configuration data at all is taken to mean the header block holds the rating
                // code.
                liveData.RatingCode = data.HeaderBlock1.RatingCode;
            }
            else
            {
                somethingNotFound = true;
            }

            // The message id depends on the port number and whether the device is virtual;
            // GetActiveRatingOptionsDownload uses the same id.
            DpiConfigId ratingOptionsMsg = (DpiConfigId)FullRatingDataDpiReadAdapter.GetReadRatingOptionsMessage(Manager.PortNumber, Manager.IsVirtualDevice);
            DpiConfigDataPiece piece;
            if (data.TryGetDataPiece(ratingOptionsMsg, out piece))
            {
                int pos = 0;
                byte options;
                // Parsing starts at offset 0 of the piece, and the parse result goes through
                // ThrowIfNotSuccess instead of being checked here.
                FullRatingDataDpiReadAdapter.TryParseRatingOptionsData(piece.Data.ToArray(), ref pos, out options).ThrowIfNotSuccess();
                liveData.RatingOptions = options;
            }
            else
            {
                somethingNotFound = true;
            }


            if (somethingNotFound)
            {
                var manager = Manager.RatingManagement;
                // Without a read source nothing is queued, so the missing piece stays unset in the
                // live record.
                if (manager.ReadSource.IsNotNull())
                {
                    toRead.Add(new Tuple<IReadable, string>(manager.ReadSource, manager.UploadingLine()));
                }
            }
        }

        #endregion

        #region Download

        /// <inheritdoc />
        public List<DpiConfigDataPieceDownload> GetDownloadData(DpiConfigParsedData requiredData, bool includeDefaultData)
        {
            // Always returns a list, empty when unsupported or when no options piece is needed.
            List<DpiConfigDataPieceDownload> result = new List<DpiConfigDataPieceDownload>();

            // Don't do anything if not supported.
            if (!Manager.IsSupported)
            {
                return result;
            }

            var optionsPiece = GetActiveRatingOptionsDownload(requiredData, includeDefaultData);
            if (optionsPiece.IsNotNull())
            {
                result.Add(optionsPiece);
            }

            return result;
        }


        private DpiConfigDataPieceDownload GetActiveRatingOptionsDownload(DpiConfigParsedData requiredData, bool includeDefaultData)
        {
            var manager = Manager.RatingManagement;
            Datum<FullRatingData> self = manager.Data;
            DpiConfigId optionsMsg = (DpiConfigId)FullRatingDataDpiReadAdapter.GetReadRatingOptionsMessage(Manager.PortNumber, Manager.IsVirtualDevice);
            // There is no data in the configuration at all, so don't send it.
            if (!includeDefaultData && !requiredData.TryGetDataPiece(optionsMsg, out _) && self == Manager.RatingManagement.Default)
            {
                // Skipped only when all three hold: defaults are not forced, the configuration has
                // no options message, and the current datum equals the manager's default.
                return null;
            }
            else
            {
                // The payload is built from the options byte alone; the rating code is not sent in
                // this message.
                return new DpiConfigDataPieceDownload(optionsMsg, self.Value.RatingOptions.ToEnumerable().ToList(), manager.DownloadingLine(),
                    DescriptionHelper.ErrorWritingHeader(manager),
                    DescriptionHelper.ErrorWritingMessage(manager, self.String));
            }
        }

        #endregion

        #region Live

        /// <inheritdoc />
        public uint GetDownloadRatio(IDataManager target, RecordInfo data)
        {
            // Each live download counts as one unit, matching the single progress report at the
            // end of Download.
            return 1;
        }
        
        /// <inheritdoc />
        public void Download(TaskToken token, IDataManager target, RecordInfo data)
        {
            // Both casts throw InvalidCastException if target or data is of another type.
            IDpiRatingTableClass module = (IDpiRatingTableClass)target;

            // Reads the current value before writing, presumably so the data is initialised. The
            // result supplies the rating code when the record has none.
            var current = module.RatingManagement.Data.Value;
            RatingTableLiveData liveData = (RatingTableLiveData)data;

            // Only the options decide whether a write happens. A missing rating code keeps the
            // current device value.
            if (liveData.RatingOptions.HasValue)
            {
                // For example, a record with options 0x03 and no rating code writes the device's
                // current code with options 0x03, which GetRatingParameterValues splits into
                // voltage mode 1 and duty mode 1.
                var ratingData = new FullRatingData(liveData.RatingCode ?? current.RatingCode, liveData.RatingOptions.Value);

                module.RatingManagement.WriteSource.WriteRetry(token, ratingData);
            }

            // Progress is reported even when nothing was written, so the ratio of 1 is always used
            // up.
            token.Progress.Report(1);
        }

        #endregion

        #endregion
    }
}
