using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.CipAccess;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.DeviceLogix
{
    /// <summary>Upload and download adapter for the DeviceLogix data.</summary>
    class DeviceLogixUploadDownloadAdapter : IUploadAdapter, IDownloadExtraAdapter, IDownloadAdapter, IDownloadAdapter2, ILiveDownloadAdapter
    {
        private IDpiDeviceLogixClass m_manager;
        private DeviceLogixPlugin m_dlxAccess;

        public DeviceLogixUploadDownloadAdapter(IDpiDeviceLogixClass manager, DeviceLogixPlugin dlxAccess)
        {
            m_manager = manager;
            m_dlxAccess = dlxAccess;
        }

        public DeviceLogixUploadDownloadAdapter()
        {
        }

        #region IUploadAdapter Members

        /// <summary>Gets the upload load ratio.</summary>
        /// <param name="token">Function token.</param>
        /// <param name="recordTypes">The record types.</param>
        /// <param name="blocksWillBeProvided">if set to <c>true</c> [blocks will be provided].</param>
        /// <returns>Number of progress ticks that this operation will generate</returns>
        public uint GetUploadLoadRatio(
            TaskToken token, RecordTypes recordTypes, bool blocksWillBeProvided)
        {
            // verify we can even upload DLX data.
            if (!TestDlxUpload(token, m_manager, recordTypes))
            {
                GiveMessageForUnableToUploadDLX(token);
                return 0;
            }
            uint load = 0;
            // An unsupported device or a request without Configuration adds no ticks, so the ratio
            // may be 0 even after the upload test passes.
            if (m_manager.IsSupported
                && recordTypes.HasFlag(RecordTypes.ConfigNvsData))
            {
                // Upload reports exactly one progress tick for the DLX read, but claims 250 here;
                // the number is only a relative weight against the other adapters.
                load += 250;
            }
            return load;
        }

        /// <summary>
        /// This is the version of PreUploadTest as called when reading a single DLX object.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="manager">The manager.</param>
        /// <returns></returns>
        internal static bool PreUploadTest(
            TaskToken token,
            IDpiDeviceLogixClass manager)
        {
            // A single object read always includes Configuration, so the full connection and
            // program test is run rather than skipped.
            if (!TestDlxUpload(token, manager, RecordTypes.ConfigNvsData | RecordTypes.ConfigMetadata))
            {
                GiveMessageForUnableToUploadDLX(token);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Tests the DLX upload.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="manager">The manager.</param>
        /// <param name="recordTypes">The record types.</param>
        /// <returns></returns>
        private static bool TestDlxUpload(
            TaskToken token,
            IDpiDeviceLogixClass manager,
            RecordTypes recordTypes)
        {
            // skip this check if we aren't uploading DLX
            if (!recordTypes.HasFlag(RecordTypes.ConfigNvsData))
            {
                return true;
            }

            // skip if device doesn't support DLX
            if (!manager.IsSupported)
            {
                return true;
            }

            // UDC Devices can always read DLX
            if (manager.CanSendDpiCipAccessMessages)
            {
                return true;
            }

            // prologix devices can always read DLX
            if (manager.CanSendNativeCipMessages)
            {
                return true;
            }

            // Reached only for a supported device on a connection that can send neither kind of
            // CIP message; the program can still be read when the device reports that it has no
            // program.
            IDpiStatusBitsValue statusBits = manager.DeviceInfo.StatusBits;
            if (statusBits.IsSupported)
            {
                Datum<StatusBits> statusBitsData = statusBits.OpeningRead(token);
                StatusBits value = statusBitsData.Value;

                // if there is no DLX program, then we can always (or at least
                // easily) upload it.
                if (!value.HasFlag(StatusBits.HasDeviceLogixProgram))
                {
                    return true;
                }
            }

            // A device without the status bits value falls through to here, as does one that
            // reports a program.
            return false;
        }

        /// <summary>
        /// Gives the message for unable to upload DLX.
        /// </summary>
        /// <param name="token">The token.</param>
        private static void GiveMessageForUnableToUploadDLX(TaskToken token)
        {
            // Both choices end in an exception or in the error being marked ignored: cancel and
            // end requests throw, and only Continue returns normally to the caller.
            Result r = new Result(
                "Cannot upload DLX HLP data except via EENET.  But we aren't connected via EENET",
                Resources.DataLoss_Header,
                Resources.DataLoss_DlxNativeCip,
                Enumerable.Empty<string>(),
                Resources.DataLoss_DlxNativeCip_Solution.ToEnumerable());
            List<MessageInputButtonData> buttons =
                new List<MessageInputButtonData>
                    {
                        new MessageInputButtonData(MessageInputButtons.OK, Resources.Button_Continue)
                            {
                                IsDefault = true
                            },
                        new MessageInputButtonData(MessageInputButtons.Cancel)
                            {
                                IsCancel = true
                            }
                    };

            ErrorMessage message = new ErrorMessage(r, buttons);
            // When the input request cannot be shown, an ending task throws here; otherwise the
            // method still goes on to check the response, which will not be Continue, so it
            // cancels.
            if (!token.UserInput.RequestInput(message))
            {
                token.ThrowIfEnding(r);
            }

            if (message.Response == MessageInputButtons.OK)
            {
                token.WasErrorIgnored = true;
            }
            else
            {
                token.ThrowCancel();
            }
        }

        /// <summary>
        /// Uploads the specified data.
        /// </summary>
        /// <param name="token">Function token.</param>
        /// <param name="recordTypes">The record types.</param>
        /// <param name="data">The data.</param>
        /// <param name="utcTimeStamp">The UTC time stamp.</param>
        public void Upload(
            TaskToken token, RecordTypes recordTypes, DpiConfigParsedData data, DateTime utcTimeStamp,
            UpdatedDataSet updater)
        {
            if (!m_manager.IsSupported)
            {
                return;
            }
            // The message to the user was already given by GetUploadLoadRatio, so a failed test
            // here only skips the read without asking again.
            if (!TestDlxUpload(token, m_manager, recordTypes))
            {
                return;
            }
            if (recordTypes.HasFlag(RecordTypes.ConfigNvsData))
            {
                this.m_manager.HlpData.ReadRetry(token, true);
            }
            // The tick is reported even when the read was skipped because Configuration was not
            // requested.
            token.Progress.Report(1, string.Empty);
        }

        #endregion

        #region IDownloadAdapter Members

        private static bool CanDownloadDlx(IDpiDeviceLogixClass manager, bool includeDefaultData)
        {
            // UDC Devices can always write DLX
            if (manager.CanSendDpiCipAccessMessages)
            {
                return true;
            }

            // prologix devices can always write DLX
            if (manager.CanSendNativeCipMessages)
            {
                return true;
            }

            // nobody else can always write DLX ...

            // but we can still do it when the data still matches the default
            // and default data is not downloaded:
            if (!includeDefaultData &&
                manager.HlpData.Data.Value.SequenceEqual(manager.HlpData.Default.Value))
            {
                return true;
            }

            return false;
        }

        /// <summary>Checks pre download conditions.</summary>
        /// <param name="token">Function token.</param>
        /// <param name="includeDefaultData">
        /// If <c>true</c> data blocks that were defaulted will also be downloaded.
        /// </param>
        public void PreDownloadTest(TaskToken token, bool includeDefaultData)
        {
            PreDownloadTest(token, m_manager, includeDefaultData);
        }

        /// <summary>Checks pre download conditions.</summary>
        /// <param name="token">Function token.</param>
        /// <param name="manager">The manager.</param>
        /// <param name="includeDefaultData">
        /// If <c>true</c> data blocks that were defaulted will also be downloaded.
        /// </param>
        /// <returns>
        /// <c>true</c> if download is allowed to continue.
        /// </returns>
        /// <exception cref="CancelException" />
        internal static bool PreDownloadTest(TaskToken token, IDpiDeviceLogixClass manager, bool includeDefaultData)
        {
            if (CanDownloadDlx(manager, includeDefaultData))
            {
                return true;
            }

            Result r = new Result(
                "Cannot download DLX HLP data except via EENET.  But we aren't connected via EENET",
                Resources.DataLoss_Header,
                Resources.DataLoss_DlxNativeCip,
                Enumerable.Empty<string>(),
                Resources.DataLoss_DlxNativeCip_Solution.ToEnumerable());
            List<MessageInputButtonData> buttons =
                new List<MessageInputButtonData>
                    {
                        new MessageInputButtonData(MessageInputButtons.OK, Resources.Button_Continue)
                            {
                                IsDefault = true
                            },
                        new MessageInputButtonData(MessageInputButtons.Cancel)
                            {
                                IsCancel = true
                            }
                    };

            ErrorMessage message = new ErrorMessage(r, buttons);
            if (!token.UserInput.RequestInput(message))
            {
                token.ThrowIfEnding(r);
            }

            if (message.Response == MessageInputButtons.OK)
            {
                token.WasErrorIgnored = true;
            }
            else
            {
                token.ThrowCancel();
            }
            // Reached only when the user chose Continue; false tells the caller to skip the DLX
            // download while the rest goes on.
            return false;
        }

        #endregion

        #region IDownloadExtraAdapter Members

        /// <summary>
        /// Gets the load ratio for downloading the extra configuration data.
        /// </summary>
        /// <param name="includeDefaultData">
        /// If <c>true</c> data blocks that were defaulted will also be downloaded.
        /// </param>
        /// <returns>Number of progress ticks that this operation will generate</returns>
        public uint? GetDownloadExtraLoadRatio(bool includeDefaultData)
        {
            uint load = 0;
            if (m_manager.IsSupported)
            {
                if (m_manager.DownloadDlxHlpOutsideOfConfigBlocks)
                {
                    load += 250;
                }
            }
            // Null rather than 0 signals that this adapter has no extra download at all.
            return (load != 0) ? load : default(uint?);
        }

        /// <summary>Downloads the extra configuration data.</summary>
        /// <param name="includeDefaultData">
        /// If <c>true</c> data blocks that were defaulted will also be downloaded.
        /// </param>
        /// <param name="token">Function token.</param>
        /// <exception cref="CancelException" />
        public void DownloadExtraConfigData(bool includeDefaultData, TaskToken token)
        {
            // No prompt is given here; the user is expected to have been asked in PreDownloadTest,
            // so a blocked download is silently skipped.
            if (!CanDownloadDlx(m_manager, includeDefaultData))
            {
                return;
            }

            // write the raw device logix data outside of the config blocks
            m_manager.HlpData.DownloadCurrentRetry(token, true);
            token.Progress.Report(1, string.Empty);
        }

        /// <summary>
        /// Gets the extra data to be downloaded.
        /// </summary>
        /// <param name="includeDefaultData">
        /// If <c>true</c> data blocks that were defaulted will also be downloaded.
        /// </param>
        /// <returns></returns>
        public List<OnlineMessage> GetExtraDownload(bool includeDefaultData)
        {
            if (!m_manager.IsSupported)
            {
                return null;
            }
            if (!m_manager.DownloadDlxHlpOutsideOfConfigBlocks)
            {
                return null;
            }
            // be sure we can download DLX (avoids messing up other prepared RSNetworx specific stuff.)
            if (!CanDownloadDlx(m_manager, includeDefaultData))
            {
                return null;
            }

            var response = m_manager.GetHlpDownloadData();
            response.Result.ThrowIfNotSuccess();
            return response.Data.Cast<OnlineMessage>().ToList();
        }

        public List<DpiConfigDataPieceDownload> GetDownloadData(DpiConfigParsedData requiredData, bool includeDefaultData)
        {
            if (!m_manager.IsSupported)
            {
                return null;
            }
            if (m_manager.DownloadDlxHlpOutsideOfConfigBlocks)
            {
                // it will download outside of regular download process instead
                return null;
            }
            // Unchanged default data is left out when defaults are not downloaded, before the
            // connection check is made.
            if (!includeDefaultData
                && m_manager.HlpData.Data.Value.SequenceEqual(m_manager.HlpData.Default.Value))
            {
                return null;
            }
            // be sure we can download DLX (avoids messing up other prepared RSNetworx specific
            // stuff.)
            if (!CanDownloadDlx(m_manager, includeDefaultData))
            {
                return null;
            }
            // Null from any of the checks above means this adapter adds no pieces to the regular
            // config block download.
            return GetDownloadData();
        }

        /// <summary>
        /// Obtains the device logix download data (cip messages, really).
        /// Generate the messages, padded with the info required for the plugin to be
        /// returned properly.
        /// It will parse the messages, turn them into config data pieces, and attach a
        /// callback to the last piece of each message, which checks the response that is
        /// received after the message completes.
        /// </summary>
        /// <returns>The dlx download data</returns>
        private List<DpiConfigDataPieceDownload> GetDownloadData()
        {
            // get and collect all dlx data into one place, where it should be 
            // stored into a nice ordered list of messages to be sent to the device.
            Response<byte[]> dlxResponse = m_dlxAccess.GetPaddedConfigDataFromHlpBlob(
                m_manager.HlpData.Data.Value.ToArray());

            // any invalid data comes back as an exception
            dlxResponse.Result.ThrowIfNotSuccess();

            // get all of the cip messages contained in the data.
            Response<List<CipMessage>> cipMessages =
                GetCipMessagesFromPaddedConfig(dlxResponse.Data);
            // throw if there is a problem with the data we got out
            cipMessages.Result.ThrowIfNotSuccess();

            // add a callback to the last message to check the errors on return
            List<DpiConfigDataPieceDownload> returnData =
                new List<DpiConfigDataPieceDownload>();

            // The port is looked up for the connected module; with no port, instance 0 is passed
            // on to the conversion below.
            bool ignore;
            IDpiPort port = m_manager.Node.GetPort(m_manager.Node.ConnectedModule, out ignore);
            byte instance = (port.IsNotNull()) ? port.Number : (byte)0;

            instance = WriteCipMessageDpiAdapter.GetInstanceForConnectedPort(instance);

            // pack each cip message into a dpi message (which may contain more than one
            // cip message (or portion thereof))
            int order = 1;
            // The order value numbers each CIP message from 1 for the progress and fault texts, so
            // every piece of a split message shares one number.
            foreach (CipMessage item in cipMessages.Data)
            {
                // Each CIP message may be split over several DPI messages; the 59 is the chunk
                // size argument passed to the wrapper.
                List<DpiMessage> parsedMessage = WriteCipMessageDpiAdapter.GetDpiWrappedCipMessages(
                    m_manager.Port.Number, m_manager.IsVirtualDevice, instance, item, 59);

                for (int i = 0; i < parsedMessage.Count; i++)
                {
                    DpiMessage message = parsedMessage[i];
                    DpiConfigDataPieceDownload dataPiece = new DpiConfigDataPieceDownload(
                        (DpiConfigId)message,
                        message.ServiceData,
                        // pBlockMessage =
                        string.Format(CultureInfo.CurrentCulture, Resources.DownloadingDeviceLogixProgram, order.ToString(CultureInfo.CurrentCulture)),
                        // pFaultHeader =
                        string.Format(CultureInfo.CurrentCulture, Resources.Header_ErrorWriting_XYZ, Resources.DeviceLogix),
                        // pFaultMessage =
                        string.Format(CultureInfo.CurrentCulture, Resources.CantWriteDeviceLogixProgram_Header, order.ToString(CultureInfo.CurrentCulture)));

                    // last piece, hook callback
                    if (i == parsedMessage.Count - 1)
                    {
                        // Only the last piece carries the CIP reply, so the error check is
                        // attached there and earlier pieces use the default write handling.
                        dataPiece.WriteCallback = ConfigWriteCallback;
                    }
                    returnData.Add(dataPiece);
                }
                order++;

            }
            return returnData;
        }

        /// <summary>The callback for changing write behavior.
        /// Checks the response to the last message of a write,
        /// and raises an error if the cip error codes
        /// are found not to be correct</summary>
        /// <param name="configDataPiece"></param>
        /// <param name="onlineResponse">the response to the last message being sent</param>
        /// <returns></returns>
        private Result ConfigWriteCallback(
            DpiConfigDataPieceDownload configDataPiece, OnlineResponseMessage onlineResponse)
        {
            int pos = 0;
            // pos is advanced past the base DPI header, and the remaining bytes are read from
            // there.
            Result r = DpiCommTranslator.InterpretBaseDpi(onlineResponse, ref pos, m_manager.Connection);
            if (!r.IsSuccess())
            {
                r.PrependInfo(configDataPiece.PrependErrorInfo);
                return r;
            }
            // A reply too short for the 16-bit word after the DPI header is turned into a DPI
            // error result carrying the raw message in the log.
            if (onlineResponse.Data.Length < pos + sizeof(UInt16))
            {
                return MessageHelper.AppendOriginalMessageToLog(
                    new DpiResult(
                        0x08),
                    onlineResponse.OriginalMessage);
            }
            // The 16-bit word is skipped; its value is not used.
            BitConverter.ToUInt16(onlineResponse.Data, pos);
            pos += 2;
            int length = onlineResponse.Data.Length - pos;
            byte[] cipResponse = new byte[length];
            Array.Copy(onlineResponse.Data, pos, cipResponse, 0, length);
            MessageResponseData messageResponse = null;
            // native cip libraries (EEEENet/PCCC) have their own standards for response :(
            if (m_manager.CanSendNativeCipMessages)
            {
                // The native path parses the whole reply buffer, while the CIP access path gets
                // only the bytes after the header and word.
                messageResponse = DpiDlxEditorMessaging.GenerateMessageResponseCipNative(0, onlineResponse.Data);
            }
            else
            {
                messageResponse = DpiDlxEditorMessaging.GenerateMessageResponseCipAccess(0, cipResponse);
            }
            // 0xFFFF in both codes counts as success here; any other value in either code fails
            // the write.
            if (messageResponse.CipGenErrCode != 0xFFFF ||
                messageResponse.CipAddErrCode != 0xFFFF)
            {
                // The piece's prepend result is reused as the returned error and gets the log line
                // and message written onto it.
                r = configDataPiece.PrependErrorInfo;
                r.AppendLog("Write returned a CIP error");
                r.Message = String.Format(
                    CultureInfo.CurrentCulture,
                    Resources.DeviceLogixDownloadCipError,
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "0x{0:X}", messageResponse.CipGenErrCode),
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "0x{0:X}", messageResponse.CipAddErrCode));
                return r;
            }
            return LORLEVEX.Utilities.Result.GetSuccessResult();
        }

        /// <summary>
        /// Get all of the cip commands to write the sent data.
        /// </summary>
        /// <param name="fullData">The full data.</param>
        private static Response<List<CipMessage>> GetCipMessagesFromPaddedConfig(
            byte[] fullData)
        {
            // An empty blob is reported separately from a malformed one so the user sees that the
            // editor returned nothing.
            if (fullData.Length == 0)
            {
                return new Response<List<CipMessage>>(
                    new Result("provided data is empty", Properties.Resources.InvalidDeviceLogixProgramData, Properties.Resources.NoDataWasReturnedFromTheEditor));
            }
            int index = 0;
            List<CipMessage> messageBase = new List<CipMessage>();

            // Record layout: service byte, IOI size in 16-bit words, IOI bytes, 16-bit
            // little-endian data length, data bytes. For example 4E 02 then 4 IOI bytes, then 03
            // 00 and 3 data bytes, takes 11 bytes.
            while (index < fullData.Length)
            {
                // start by creating a base message
                CipMessage message = new CipMessage();
                // all commands start w/ 1 byte command code
                if (fullData.Length - index < sizeof (byte)*2)
                {
                    return GetInvalidDataResponse();
                }

                // get the sevice code:
                message.ServiceNumber = fullData[index++];
                int size = fullData[index++];
                // it's in words, not bytes
                size *= 2;
                // The check covers the IOI and the 2 length bytes that follow, so ToUInt16 below
                // cannot read past the end.
                if (fullData.Length < index + size + 2)
                {
                    return GetInvalidDataResponse();
                }
                message.IOI = new byte[size];
                // and copy in that portion of the entire message
                Array.Copy(fullData, index, message.IOI, 0, size);
                // move index up
                index += size;

                // now, find the size of the cip service data.
                UInt16 portSize = BitConverter.ToUInt16(fullData, index);
                index += 2;
                // Trailing bytes that cannot form a full record cause the whole blob to be
                // rejected; no partial list is returned.
                if (fullData.Length < index + portSize)
                {
                    return GetInvalidDataResponse();
                }
                // copy it.
                message.ServiceData = new byte[portSize];
                Array.Copy(fullData, index, message.ServiceData, 0, portSize);
                index += portSize;

                // add the message
                messageBase.Add(message);
            }
            // passed!
            return new Response<List<CipMessage>>(
                messageBase,
                DateTime.UtcNow);
        }

        /// <summary>
        /// Creates the response for invalid padded config data.
        /// </summary>
        private static Response<List<CipMessage>> GetInvalidDataResponse()
        {
            return new Response<List<CipMessage>>(new Result(
                "Some invalid data or other was found", Properties.Resources.InvalidDeviceLogixProgramData, Properties.Resources.InvalidDataFormatReturned));
        }

#endregion

        #region ILiveDownloadAdapter Members

        public uint GetDownloadRatio(IDataManager target, RecordInfo data)
        {
            DeviceLogixLiveData dlxData = (DeviceLogixLiveData)data;
            // An empty program adds no progress weight, which matches Download skipping the write.
            if (dlxData.DlxHlpData.Count == 0)
            {
                return 0;
            }
            // we're gonna toss back a big number
            return 250;
        }

        public void Download(TaskToken token, IDataManager target, RecordInfo data)
        {
            DeviceLogixLiveData dlx = (DeviceLogixLiveData)data;
            IDpiDeviceLogixClass manager = (IDpiDeviceLogixClass)target;

            // A null or empty program is never written, so the device keeps what it has.
            if (!dlx.DlxHlpData.IsNullOrEmpty())
            {
                ReadOnlyList<byte> dlxData = new ReadOnlyList<byte>(dlx.DlxHlpData);

                // Write the DLX Data
                manager.HlpData.WriteSource.WriteRetry(token, dlxData, true);
            }
        }

        #endregion
    }
}
