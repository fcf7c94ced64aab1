/*
 * Connects the DPI extension user text to device upload and download through the Manager passed to
 * the constructor. For upload, UploadPiecemeal reads the text online when ConfigNvsData is
 * requested. SetDataFromUpload takes the text out of parsed config data and stores it as live
 * data. For download, GetUserTextDownload builds a config piece and Download writes the text
 * online. The manager's PortNumber and DeviceInfo.IsUnicode choose the message id and the text
 * encoding in every path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.DpiExtensions
{
    class DpiExtensionsUploadDownloadAdapter : IUploadAdapter, IDownloadAdapter, ILiveDownloadAdapter
    {
        #region Constructors
        public IDsiDpiExtensionsClass Manager { get; private set; }

        public DpiExtensionsUploadDownloadAdapter(IDsiDpiExtensionsClass owner)
        {
            Manager = owner;
        }
        #endregion

        #region IUploadAdapter Members

        /// <summary>
        /// Returns 1 when ConfigNvsData is requested and null otherwise. That matches
        /// UploadPiecemeal, which does work only for that flag.
        /// </summary>
        public uint? GetUploadPiecemealLoadRatio(RecordTypes recordType)
        {
            uint ratio = 0;
            if (recordType.HasFlag(RecordTypes.ConfigNvsData))
            {
                ratio++;
            }

            return (ratio != 0) ? ratio : (uint?)null;
        }

        public void UploadPiecemeal(TaskToken token, RecordTypes recordType)
        {
            bool doUploadOnline = recordType.HasFlag(RecordTypes.ConfigNvsData);

            // The online read needs three things: the flag was requested, the module is supported,
            // and the connected communication supports user text.
            if (doUploadOnline && Manager.IsSupported && Manager.UserText.ConnectedCommSupports)
            {
                Manager.UserText.ReadRetry(token, false);
            }
        }

        public void SetDataFromUpload(DpiConfigParsedData data, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            DpiExtensionsLiveData temp = new DpiExtensionsLiveData();

            bool isUnicode = Manager.DeviceInfo.IsUnicode;
            // The id is the user-text read message cast to DpiConfigId. It is built exactly as in
            // GetUserTextDownload, so upload and download address the same config piece.
            DpiConfigId id = (DpiConfigId)UserTextDpiAdapter.GetReadMessage(Manager.PortNumber, isUnicode);
            DpiConfigDataPiece dataPiece;

            // If the piece is absent, UserText keeps its default and a ConfigNvsData record is
            // still stored.
            if (data.TryGetDataPiece(id, out dataPiece))
            {
                Result result;
                string userText;
                int startIndex = 0;
                // Parsing starts at index 0 of the piece, in the same encoding that was chosen for
                // the message id.
                result = UserTextDpiAdapter.TryParseData(dataPiece.Data.ToArray(), isUnicode, ref startIndex, out userText);
                if (!result.IsSuccess())
                {
                    result.AppendLog("Unable to parse data from upload for user text");
                    Logger.Instance.Warn(result);
                    // A parse failure is logged as a warning and returns before SetLiveData, so
                    // the live data stays unchanged.
                    return;
                }
                temp.UserText = userText;
            }

            temp.RecordType = RecordTypes.ConfigNvsData;
            Manager.SetLiveData(temp, SetLiveDataOptions.None, utcTimeStamp, updater);
        }

        #endregion

        #region IDownloadAdapter Members

        public List<DpiConfigDataPieceDownload> GetDownloadData(bool includeDefaultData)
        {
            List<DpiConfigDataPieceDownload> result = new List<DpiConfigDataPieceDownload>();
            DpiConfigDataPieceDownload temp = GetUserTextDownload(includeDefaultData);

            // A null piece means nothing to send, so the list can come back empty.
            if (temp.IsNotNull())
            {
                result.Add(temp);
            }

            return result;
        }

        public DpiConfigDataPieceDownload GetUserTextDownload(bool includeDefaultData)
        {
            IDsiUserText data = Manager.UserText;

            #region Determine if we need to send the value (PortDisabled)
            // If the module or the connection does not support user text, no piece is built.
            if (!Manager.IsSupported || !data.ConnectedCommSupports)
            {
                return null;
            }
            #endregion

            #region Create download Piece
            bool isUnicode = Manager.DeviceInfo.IsUnicode;
            string userText = data.Data.Value;

            DpiConfigId id = (DpiConfigId)UserTextDpiAdapter.GetReadMessage(Manager.PortNumber, isUnicode);

            // When includeDefaultData is false, text that is blank after TrimNullWhite produces no
            // piece. When it is true, even empty text is sent.
            if (!includeDefaultData &&
                    userText.TrimNullWhite() == string.Empty)
            {
                return null;
            }
            else
            {
                byte[] bytes;
                bytes = UserTextDpiAdapter.GetBytes(userText, isUnicode);
                // The error header and message are built from the text being sent, so a failed
                // write can be reported against that value.
                return new DpiConfigDataPieceDownload(id, bytes, data.DownloadingLine(), data.ErrorWritingHeader(), data.ErrorWritingMessage(userText));
            }
            #endregion
        }

        public uint GetDownloadRatio(IDataManager target, RecordInfo data)
        {
            // The download always counts as one unit, and Download reports 1.0 when it finishes.
            return 1;
        }

        public void Download(TaskToken token, Core.IDataManager target, RecordInfo data)
        {
            DpiExtensionsLiveData downloadData = (DpiExtensionsLiveData)data;
            IDsiDpiExtensionsClass manager = (IDsiDpiExtensionsClass)target;

            // User text
            if (downloadData.UserText.IsNotNull() && manager.UserText.CanWrite.IsSuccess())
            {
                // The text is written only when it is non-null and CanWrite succeeds. Text that
                // RemoveIdenticalInformation set to null is skipped.
                manager.UserText.WriteSource.WriteRetry(token, downloadData.UserText, true);
            }

            // Progress is completed even when nothing was written.
            token.Progress.Report(1.0);
        }
        #endregion
    }
}
