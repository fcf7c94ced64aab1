/*
 * Downloads a DPI device's configuration to the drive, either as a set of pieces or as a single
 * bulk write, and then runs any extra adapter downloads. A full download gets its pieces and flags
 * from the owner's config helper, gives the task token one share for the config and one for the
 * extra adapters, and sends each piece through WritePiece. For a dual port, CipDownloadDualPort
 * compares the saved and live ADC config signatures and skips the download when they match.
 * Otherwise it opens a CIP messaging connection, locks the semaphore, runs each side's Write,
 * writes and re-reads the signature, then unlocks, disconnects and resets the port.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.CIP;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Utilities.Message;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace LORLEVEX.Model.DPI.DeviceInfo {
    public class DpiDownloadPort : IDpiDownloadPort {
        #region Variables
        /// <summary>
        /// Device info that owns this port; every config, node, connection and parameter lookup
        /// goes through it.
        /// </summary>
        private IDpiDeviceInfoClass m_owner;
        /// <summary>
        /// Adapters used by the full download in PerformDownload; only those implementing
        /// IDownloadAdapter2 or IDownloadExtraAdapter are called there.
        /// </summary>
        private ISet<IDownloadAdapter> m_downloadSet = new BlockingSet<IDownloadAdapter>();
        /// <summary>
        /// Every adapter in the device keyed by Guid; the single-item Write looks adapters up here,
        /// not in DownloadAdapters.
        /// </summary>
        private IConcurrentOrderedDictionary<Guid, IDownloadAdapter> m_allDownloadAdapters = new BlockingOrderedDictionary<Guid, IDownloadAdapter>();
        #endregion Variables
        #region Constructor
        /// <summary>
        ///     Constructor for the download port
        /// </summary>
        /// <param name="owner"></param>
        public DpiDownloadPort(IDpiDeviceInfoClass owner) {
            m_owner = owner;
        }
        #endregion Constructor
        #region Public Properties
        /// <summary>
        ///     The owner of this download port
        /// </summary>
        public IDpiDeviceInfoClass Manager {
            get { return m_owner; }
        }
        /// <summary>
        /// The explicit interface member returns the same owner, typed as the base device info.
        /// </summary>
        IStdDriveDeviceInfoClass IStdDriveDownloadPort.Manager {
            get { return m_owner; }
        }

        /// <summary>
        ///     The adapter collection.
        /// </summary>
        public ISet<IDownloadAdapter> DownloadAdapters {
            get { return m_downloadSet; }
        }

        /// <summary>
        ///     A collection of ALL adapters in the device
        /// </summary>
        public IConcurrentOrderedDictionary<Guid, IDownloadAdapter> AllDownloadAdapters {
            get { return m_allDownloadAdapters; }
        }
        #endregion Public Properties
        #region Public Methods
        /// <summary>
        ///     Download a specific piece of data.
        /// </summary>
        /// <param name="token"></param>
        /// <param name="moduleDataToDownload"></param>
        public void Write(TaskToken token, Guid moduleDataToDownload) {
            // An unknown Guid throws ArgumentException before any header or device traffic.
            IDownloadAdapter adapter;
            if (!AllDownloadAdapters.TryGetValue(moduleDataToDownload, out adapter)) {
                throw new ArgumentException("no adapters for item to download");
            }
            DpiConfigHeaderBlockOne headerBlockOne;
            DpiConfigHeaderBlockTwo headerBlockTwo;
            // The header blocks for module 0 seed an empty parsed-data container, and the adapter
            // builds the pieces to send from it.
            Manager.Owner.Config.ConfigHelper.GetHeaderBlocksForModule(0, String.Empty, out headerBlockOne, out headerBlockTwo);
            var data = adapter.GetDownloadData(new DpiConfigParsedData(headerBlockOne, headerBlockTwo, new List<DpiConfigDataPiece>()), true);
            uint? extraAdapterWorkLoad = null;
            IDownloadExtraAdapter adapter2 = adapter as IDownloadExtraAdapter;
            if (adapter2.IsNotNull()) {
                extraAdapterWorkLoad = adapter2.GetDownloadExtraLoadRatio(true);
            }
            // Gives the token one child per entry: the piece count and the extra ratio, which is
            // zero when the adapter has no extra work. For example, 8 pieces and a ratio of 2 give
            // entries 8 and 2.
            var parentTasks = token.Split(new uint[] { (uint)data.Count, extraAdapterWorkLoad.GetValueOrDefault() });
            DownloadPiecemeal(parentTasks[0], data);
            // The ratio is only non-null when adapter2 was found above, so adapter2 is set
            // whenever this branch runs.
            if (extraAdapterWorkLoad.IsNotNull()) {
                adapter2.DownloadExtraConfigData(true, parentTasks[1]);
            }
        }
        /// <summary>
        ///     Download all of the configuration data.
        /// </summary>
        /// <param name="token"></param>
        public void Write(TaskToken token, bool piecemeal) {
            PerformDownload(token, piecemeal);
        }

        /// <summary>
        /// Writes pieces one at a time in list order, so a later piece is always sent after an
        /// earlier one.
        /// </summary>
        private void DownloadPiecemeal(TaskToken token, List<DpiConfigDataPieceDownload> downloadPieces) {
            for (int i = 0; i < downloadPieces.Count; i++) {
                // Progress is reported before each write. With 4 pieces the reports are 0, 0.25,
                // 0.5 and 0.75, and completion (1) is left to the caller.
                token.Progress.Report(i / (double)downloadPieces.Count, downloadPieces[i].WriteProgressText);
                // TryResult is given WritePiece and the piece; any handling of a failed Result is
                // up to the token.
                token.TryResult(d => WritePiece(d), downloadPieces[i]);
            }
        }

        /// <summary>
        /// Builds the piece's message from the owner and sends it through the node. A piece with
        /// its own WriteCallback judges the response itself; otherwise the base DPI interpreter
        /// judges it.
        /// </summary>
        private Result WritePiece(DpiConfigDataPieceDownload piece) {
            DpiMessage msg = piece.GetAsMessage(Manager.Owner);
            var response = ((IStdDriveNode)Manager.Node).SendGeneric(msg);
            if (piece.WriteCallback.IsNotNull()) {
                return piece.WriteCallback(piece, response);
            } else {
                int errorEx = 0;
                // The extended error code is collected into a local and then dropped; only the
                // Result is returned.
                var result = DpiCommTranslator.InterpretBaseDpi(response, ref errorEx, Manager.Connection);
                if (!result.IsSuccess()) {
                    // Only a failure gets the piece's prepend text, so the error names the piece
                    // that failed.
                    result.PrependInfo(piece.PrependErrorInfo);
                }
                return result;
            }
        }

        /// <summary>
        /// Runs the full download: fetch pieces, run pre-download tests, split progress, optionally
        /// reset to defaults, write the config, then run the extra adapters in turn.
        /// </summary>
        private void PerformDownload(TaskToken token, bool piecemeal) {
            token.Progress.Report(String.Format(CultureInfo.CurrentCulture, Resources.DownloadDeviceInfo, Manager.DeviceDescription));
            var block = Manager.Owner.Config;
            // The caller can ask for a piecemeal download, but cannot turn it off when the config
            // itself requires piecemeal.
            piecemeal |= block.IsPiecemealDownload;
            bool isNv, reorder;
            List<DpiConfigDataPieceDownload> downloadPieces;
            // Returns the download pieces plus two flags: isNv, which adds a reset-to-defaults
            // write, and reorder, which is passed to adapter tests and extra downloads.
            var configResponse = block.ConfigHelper.TryGetCurrent(String.Empty, token.UserInput, out downloadPieces, out isNv, out reorder);
            // The config result goes to the token before anything is sent, so a failed fetch can
            // end the task with nothing written.
            token.ThrowIfEnding(configResponse.Result);
            // The pre-download tests share one child from GetZeroChild instead of a split share of
            // the work.
            TaskToken allTokens = token.GetZeroChild();
            foreach (var adapter in DownloadAdapters.OfType<IDownloadAdapter2>()) {
                adapter.PreDownloadTest(allTokens, reorder);
            }
            var workUnits = new List<uint>();
            // The first work unit matches the write mode: piece count for piecemeal, config block
            // count for a bulk write.
            if (piecemeal) {
                workUnits.Add((uint)downloadPieces.Count);
            } else {
                workUnits.Add((uint)configResponse.Data.Blocks.Count);
            }
            uint extraAdapterUnits = 0;
            var extraAdapters = new List<Tuple<uint, IDownloadExtraAdapter>>();
            // Only adapters whose ratio has a value take part. With ratios 3 and 5 the second unit
            // is 8, and at the later split those adapters get 3 and 5.
            foreach (var adapter in DownloadAdapters.OfType<IDownloadExtraAdapter>()) {
                var ratio = adapter.GetDownloadExtraLoadRatio(reorder);
                if (ratio.HasValue) {
                    extraAdapterUnits += ratio.Value;
                    extraAdapters.Add(new Tuple<uint, IDownloadExtraAdapter>(ratio.Value, adapter));
                }
            }
            workUnits.Add(extraAdapterUnits);
            var parentTasks = token.Split(workUnits);
            // The reset-to-defaults message is written on the parent token before any config data,
            // so the pieces that follow are written over the reset state.
            if (isNv) {
                var msg = DpiConfigHelper.GetResetToDefaults(Manager.PortNumber.ToString(CultureInfo.CurrentCulture), Manager.Parameters.NvsCommandWrite.Default.Value);
                token.Progress.Report(msg.WriteProgressText);
                token.TryResult(d => WritePiece(d), msg);
            }
            if (piecemeal) {
                DownloadPiecemeal(parentTasks[0], downloadPieces);
            } else {
                ((IWritableData<DpiConfigBlockData>)block.Items[0].ConfigLoad).WriteSource.WriteRetry(parentTasks[0], configResponse.Data, true);
            }
            token.ThrowIfEnding();
            // Marks the config share finished, because the piecemeal loop never reports 1.
            parentTasks[0].Progress.Report(1d);
            var adapterTasks = parentTasks[1].Split(extraAdapters.Select(i => i.Item1));
            // Extra adapters run one after another in the order they were collected, and the token
            // is checked for ending after each one.
            for (int i = 0; i < extraAdapters.Count; i++) {
                extraAdapters[i].Item2.DownloadExtraConfigData(reorder, adapterTasks[i]);
                token.ThrowIfEnding();
                adapterTasks[i].Progress.Report(1d);
            }
        }
        /// <summary>
        /// Skips work when a side is unreadable or in boot mode, or when the signatures match.
        /// Otherwise it connects, locks the semaphore, downloads both sides, stamps the signature,
        /// and always unlocks and disconnects.
        /// </summary>
        public void CipDownloadDualPort(TaskToken token, DpiDownloadOptions options) {
            IDpiPort port = Manager.Port;
            IDpiDeviceInfoClass realDeviceInfo;
            IDpiDeviceInfoClass virtDeviceInfo = null;
            IDpiDeviceInfoClass defaultDeviceInfo = null;
            // A missing Real side does not return here. defaultDeviceInfo then stays null, and the
            // default-side Write below is skipped.
            if (port.Real.IsNotNull() && ( //if we're offline, we don't have a version to write to, so just quit
                !port.Real.Data.TryGetValue<IDpiDeviceInfoClass>(out defaultDeviceInfo) || //also if the managers throw an exception
                DpiInterpreter.IsInBootMode(defaultDeviceInfo.SupportBits.Data.Value))) { //or we're in boot mode
                // The task reports complete even though nothing was written.
                token.Progress.Report(1);
                return;
            }
            if (port.Virtual.IsNotNull() && (
                !port.Virtual.Data.TryGetValue(out virtDeviceInfo) || //also if the managers throw an exception
                DpiInterpreter.IsInBootMode(virtDeviceInfo.SupportBits.Data.Value))) { //or we're in boot mode
                token.Progress.Report(1);
                return;
            }
            // realDeviceInfo comes from DefaultModule. It supplies the signature, the connection
            // and the catalog options for the rest of the method.
            port.DefaultModule.Data.TryGetValue(out realDeviceInfo);
            // The saved signature must be captured before the read below, because that read
            // replaces the stored value with the one from the device.
            var realOriginalSig = realDeviceInfo.AdcConfigSignature.Data.Value;
            bool realSigRead = ReadAdcConfigSigValue(realDeviceInfo);
            if (port.IsDual) {
                // The result of the virtual side's read is not used in the skip check; only the
                // real side's read counts.
                ReadAdcConfigSigValue(virtDeviceInfo);
            }
            // The download is skipped only when the live signature was read and the saved signature
            // is valid and equal to it; an invalid saved signature or a failed read always forces a
            // full download.
            if (realSigRead && realOriginalSig.IsValid && realOriginalSig.Value == realDeviceInfo.AdcConfigSignature.Data.Value.Value) {
                if (Logger.Instance.IsDebugEnabled) {
                    Logger.Instance.DebugFormat(CultureInfo.InvariantCulture, "Signatures Match -- skipping download on port {0}", new object[] { Manager.PortNumber });
                }
                token.Progress.Report(1);
                SetSignatureToValid(realDeviceInfo);
                if (port.IsDual) {
                    SetSignatureToValid(virtDeviceInfo);
                }
                return;
            }
            if (Logger.Instance.IsDebugEnabled) {
                if (!realOriginalSig.IsValid) {
                    Logger.Instance.DebugFormat(CultureInfo.InvariantCulture, "Offline port {0} has an INVALID signature", new object[] { Manager.PortNumber });
                } else if (!realDeviceInfo.AdcConfigSignature.Data.Value.IsValid) {
                    Logger.Instance.DebugFormat(CultureInfo.InvariantCulture, "Online port {0} has a INVALID signature", new object[] { Manager.PortNumber });
                } else {
                    Logger.Instance.DebugFormat(CultureInfo.InvariantCulture, "Online and Offline port {0} have valid signatures, but they do not match", new object[] { Manager.PortNumber });
                }
            }
            ICipConnectedMessaging connectedMessaging = null;
            // A failed connection does not stop the download. It only means the semaphore is not
            // locked and the signature is not written afterwards.
            var response = MakeCipMessagingConnection(token, realDeviceInfo.Connection, (byte)Manager.PortNumber);
            bool semaphoreWorked = false;
            try {
                if (response.Result.IsSuccess()) {
                    connectedMessaging = response.Data;
                    // A lock failure does not throw. LockSemaphore sets token.WasErrorIgnored, and
                    // that later blocks the signature write.
                    semaphoreWorked = LockSemaphore(token, Manager.Connection, (byte)Manager.PortNumber, ushort.MaxValue);
                }
                TaskToken nvsToken;
                TaskToken volatileToken;
                // A dual port splits the token into two equal-count children. A single port gives
                // both names the same token.
                if (port.IsDual) {
                    var tasks = token.Split(2);
                    nvsToken = tasks[0];
                    volatileToken = tasks[1];
                } else {
                    nvsToken = token;
                    volatileToken = token;
                }
                // The catalog option decides the order: volatile side first when VirtualSideFirst
                // is set, otherwise the NVS side first.
                if (realDeviceInfo.CatalogData.DownloadOptions.HasFlag(DpiXmlLoadOptions.VirtualSideFirst)) {
                    if (virtDeviceInfo.IsNotNull()) {
                        virtDeviceInfo.DownloadPort.Write(volatileToken, options.HasFlag(DpiDownloadOptions.Piecemeal));
                    }
                    if (defaultDeviceInfo.IsNotNull()) {
                        defaultDeviceInfo.DownloadPort.Write(nvsToken, options.HasFlag(DpiDownloadOptions.Piecemeal));
                    }
                } else {
                    if (defaultDeviceInfo.IsNotNull()) {
                        defaultDeviceInfo.DownloadPort.Write(nvsToken, options.HasFlag(DpiDownloadOptions.Piecemeal));
                    }
                    if (virtDeviceInfo.IsNotNull()) {
                        virtDeviceInfo.DownloadPort.Write(volatileToken, options.HasFlag(DpiDownloadOptions.Piecemeal));
                    }
                }
                // The signature is stamped only after a good connection and with no ignored error,
                // so a partial or unlocked download leaves the signature unmatched.
                if (response.Result.IsSuccess() && !token.WasErrorIgnored) {
                    // Writes the saved offline signature, or a fresh one when it is invalid, then
                    // reads it back and marks it and the NVS CRC valid.
                    SetAdcSignature(token, realDeviceInfo.Connection, (byte)Manager.PortNumber, realOriginalSig);
                    ReadAdcConfigSigValue(realDeviceInfo);
                    SetSignatureToValid(realDeviceInfo);
                    ReadNvsCrcAndSetToValid(realDeviceInfo);
                    if (port.IsDual) {
                        ReadAdcConfigSigValue(virtDeviceInfo);
                        SetSignatureToValid(virtDeviceInfo);
                        ReadNvsCrcAndSetToValid(virtDeviceInfo);
                    }
                }
            } finally {
                // Cleanup runs only when a connection was made; connectedMessaging is assigned
                // only on a successful connect.
                if (connectedMessaging.IsNotNull()) {
                    // Unlock is sent only if the lock succeeded, so a failed lock does not lead to
                    // an unmatched unlock.
                    if (semaphoreWorked) {
                        UnlockSemaphore(token, Manager.Connection, (byte)Manager.PortNumber);
                    }
                    if (Logger.Instance.IsDebugEnabled) {
                        Logger.Instance.DebugFormat(CultureInfo.InvariantCulture, "Disconnecting CIP Messaging connection to port {0}", new object[] { Manager.PortNumber });
                    }
                    // Disconnect is awaited synchronously so the connection is closed before the
                    // port reset below.
                    connectedMessaging.DisconnectAsync().Wait();
                    connectedMessaging = null;
                }
            }
            token.Progress.Report(Resources.ResetDeviceDescription);
            // The reset is aimed at the virtual side when there is one, otherwise at the real
            // side's device info.
            StdDriveHelper.ResetPortIfNeeded(token.GetZeroChild(), virtDeviceInfo ?? defaultDeviceInfo);
        }
        #endregion Public Methods
        #region Public Static Methods
        /// <summary>
        /// Marks the stored ADC signature valid with the current UTC time, inside an update set for
        /// the node that is disposed right after.
        /// </summary>
        public static void SetSignatureToValid(IStdDriveDeviceInfoClass deviceInfo) {
            using (var updateSet = new UpdatedDataSet(deviceInfo.Node)) {
                deviceInfo.AdcConfigSignature.UpdateIsValid(true, DateTime.UtcNow, updateSet);
            }
        }
        /// <summary>
        /// Does nothing when the NVS CRC is unsupported or the read fails; in both cases its
        /// validity is not changed.
        /// </summary>
        private static void ReadNvsCrcAndSetToValid(IDpiDeviceInfoClass deviceInfo) {
            if (deviceInfo.NvsCrc.IsSupported && deviceInfo.NvsCrc.SynchronousRead().Result.IsSuccess()) {
                using (var updateSet = new UpdatedDataSet(deviceInfo.Node)) {
                    deviceInfo.NvsCrc.UpdateIsValid(true, DateTime.UtcNow, updateSet);
                }
            }
        }

        /// <summary>
        ///     Writes the configuration signature to the device, making a new one if the given one is invalid.
        /// </summary>
        /// <param name="commConnection"></param>
        public static void SetAdcSignature(TaskToken token, IConnection commConnection, byte port, AdcConfigSigValue configSignature) {
            // Builds a SetAttributeSingle request to the attribute path given to CreateIoi.
            var ioClass = new CipMessage();
            ioClass.IOI = CipMessage.CreateIoi(146, 0, 38, true);
            ioClass.ServiceNumber = CipCommonServices.SetAttributeSingle;
            if (configSignature.IsValid) {
                if (Logger.Instance.IsDebugEnabled) {
                    Logger.Instance.DebugFormat(CultureInfo.InvariantCulture, "Offline Port {0} has a valid signature for download", new object[] { port });
                }
                ioClass.ServiceData = configSignature.Value.ToByteArray();
            } else {
                if (Logger.Instance.IsDebugEnabled) {
                    Logger.Instance.DebugFormat(CultureInfo.InvariantCulture, "Offline Port {0} has an INVALID signature, making one for download", new object[] { port });
                }
                // An invalid offline signature is replaced by a newly generated V1 Guid, so the
                // device always receives some signature.
                ioClass.ServiceData = Math2.GetV1Guid().GetBytes();
            }
            // Tries up to 10 sends, 100 ms apart. After the tenth failure the loop exits with only
            // a debug log; nothing is thrown or returned.
            int counter = 1;
            while (true) {
                {
                    var result = commConnection.SendSyncIfValid(ioClass).Result;
                    if (result.IsError()) {
                        if (Logger.Instance.IsDebugEnabled) {
                            Logger.Instance.Debug(String.Format(CultureInfo.InvariantCulture, "FAILED downloading signature to port {0} on try #{1}", port, counter));
                        }
                        // The check runs before the increment. Failures on counts 1 to 9 sleep and
                        // retry, and the failure on count 10 breaks.
                        if (counter > 9) {
                            break;
                        } else {
                            Thread.Sleep(100);
                        }
                    } else {
                        if (Logger.Instance.IsDebugEnabled) {
                            Logger.Instance.DebugFormat(CultureInfo.InvariantCulture, "Succeeded downloading signature to port {0} on try #{1}", new object[] { port, counter });
                        }
                        break;
                    }
                }
                ++counter;
            }
        }
        /// <summary>
        ///     Makes a CIP datalink Connection
        /// </summary>
        /// <param name="token"></param>
        /// <param name="commConnection"></param>
        /// <param name="portNumber"></param>
        public static Response<ICipConnectedMessaging> MakeCipMessagingConnection(TaskToken token, IConnection commConnection, byte portNumber) {
            // The connection itself must also implement ICipConnectedMessaging; the cast gives
            // null otherwise.
            ICipConnectedMessaging connectedMessaging = commConnection as ICipConnectedMessaging;
            Result result;
            if (connectedMessaging.IsNull()) {
                result = new Result(string.Format(CultureInfo.InvariantCulture, "The connectedMessaging field is null - port {0}", portNumber),
                                    Resources.Communications_Error,
                                    Resources.CIP_Messaging_Connection_Failed);
                if (Logger.Instance.IsDebugEnabled) {
                    Logger.Instance.Debug(result);
                }
                // When the cast fails, the error result goes to the token, which decides whether
                // the task ends here.
                token.ThrowIfEnding(result);
            }
            uint timeoutInMicroseconds = 20000;
            ushort timeoutMultiplier = 502;
            ushort rpiInMicroseconds = 7500;
            byte[] ioi = CipMessage.CreateIoi(portNumber, null, true, 0x02, 1, true);
            const uint serialNumber = 123456;
            const Action<Response<ConnectionStatus>> statusUpdateCallback = null;
            if (Logger.Instance.IsDebugEnabled) {
                Logger.Instance.DebugFormat(CultureInfo.InvariantCulture, "Making CIP messaging connection to port {0}", new object[] { portNumber });
            }
            // The connect call is waited on synchronously with the fixed timing, serial and path
            // values above, and no status callback.
            result = connectedMessaging.ConnectAsync(ioi, timeoutMultiplier, rpiInMicroseconds, timeoutInMicroseconds, serialNumber, statusUpdateCallback).Result;
            if (result.IsError()) {
                string message1 = String.Format(CultureInfo.InvariantCulture, "Failed to make CIP messaging connection for download on port {0}", portNumber);
                result.AppendLog(message1);
                if (Logger.Instance.IsDebugEnabled) {
                    Logger.Instance.Debug(result);
                }
            } else if (Logger.Instance.IsDebugEnabled) {
                Logger.Instance.DebugFormat(CultureInfo.InvariantCulture, "Made CIP messaging connection for download on port {0}", new object[] { portNumber });
            }
            // Data is returned even when the connect failed, so callers must check Result before
            // using the connection, as CipDownloadDualPort does.
            return new Response<ICipConnectedMessaging> { Data = connectedMessaging, Result = result };
        }
        /// <summary>
        ///     Locks the firmware semaphore
        /// </summary>
        /// <param name="token"></param>
        /// <param name="commConnection"></param>
        /// <param name="portNumber"></param>
        /// <param name="timeout"></param>
        /// <exception cref="ArgumentOutOfRangeException">
        ///     <para>portNumber was greater than 14</para>
        ///     <para>- or -</para>
        ///     <para>timeout was 0</para>
        /// </exception>
        public static bool LockSemaphore(TaskToken token, IConnection commConnection, byte portNumber, ushort timeout) {
            // Port numbers 0 to 14 are accepted; 15 and above throw before any message is built.
            if (portNumber > 14) {
                throw new ArgumentOutOfRangeException("portNumber", portNumber, "Must be less than 15");
            }
            if (timeout == 0) {
                throw new ArgumentOutOfRangeException("timeout", timeout, "Must be greater than 0");
            }

            CipMessage msg = new CipMessage();
            msg.IOI = CipMessage.CreateIoi(146, 0, true);
            // Service 75 carries the timeout as its data. The unlock in UnlockSemaphore uses
            // service 76 with no data.
            msg.ServiceNumber = 75;
            msg.ServiceData = timeout.GetBytes();
            if (Logger.Instance.IsDebugEnabled) {
                Logger.Instance.DebugFormat(CultureInfo.InvariantCulture, "Sending lock semaphore message to port {0}", new object[] { portNumber });
            }
            var response = commConnection.SendSyncIfValid(msg);
            if (response.Result.IsError()) {
                string errorMessage = String.Format(CultureInfo.InvariantCulture, "Lock semaphore message to port {0} failed", portNumber);
                response.Result.AppendLog(errorMessage);
                if (Logger.Instance.IsErrorEnabled) {
                    Logger.Instance.Error(response.Result);
                }
                // A failed lock is logged, marked on the token as an ignored error, and returned
                // as false instead of thrown.
                token.WasErrorIgnored = true;
                return false;
            }
            if (Logger.Instance.IsDebugEnabled) {
                Logger.Instance.DebugFormat(CultureInfo.InvariantCulture, "Lock semaphore message to port {0} succeeded", new object[] { portNumber });
            }
            return true;
        }

        /// <summary>
        /// Uses the same port range check as LockSemaphore. A failed unlock goes to the token
        /// instead of returning false.
        /// </summary>
        public static void UnlockSemaphore(TaskToken token, IConnection commConnection, byte portNumber) {
            if (portNumber > 14) {
                throw new ArgumentOutOfRangeException("portNumber", portNumber, "Must be less than 15");
            }
            CipMessage msg = new CipMessage();
            msg.IOI = CipMessage.CreateIoi(146, 0, true);
            msg.ServiceNumber = 76;
            if (Logger.Instance.IsDebugEnabled) {
                Logger.Instance.DebugFormat(CultureInfo.InvariantCulture, "Sending unlock semaphore message to port {0}", new object[] { portNumber });
            }
            var response = commConnection.SendSyncIfValid(msg);
            if (response.Result.IsError()) {
                string errorMessage = String.Format(CultureInfo.InvariantCulture, "Unlock semaphore message to port {0} failed", portNumber);
                response.Result.AppendLog(errorMessage);
                if (Logger.Instance.IsErrorEnabled) {
                    Logger.Instance.Error(response.Result);
                }
                // Unlike the lock, a failure here is handed to ThrowIfEnding, so an unlock failure
                // can end the task.
                token.ThrowIfEnding(response.Result);
                return;
            }
            if (Logger.Instance.IsDebugEnabled) {
                Logger.Instance.DebugFormat(CultureInfo.InvariantCulture, "Unlock semaphore message to port {0} succeeded", new object[] { portNumber });
            }
        }

        /// <summary>
        ///     Reads the ADC config signature value for the device, trying up to MAX_READ_ATTEMPTS times.
        /// </summary>
        /// <param name="deviceInfo"></param>
        /// <returns>true when a read succeeded.</returns>
        public static bool ReadAdcConfigSigValue(IStdDriveDeviceInfoClass deviceInfo) {
            const int MAX_READ_ATTEMPTS = 20;

            // Tries up to 20 reads, 500 ms apart, roughly 10 s at most. When every read fails it
            // logs and returns false, and the stored signature keeps its previous value.
            for (int i = 0; i < MAX_READ_ATTEMPTS; ++i) {
                var result = deviceInfo.AdcConfigSignature.SynchronousRead();
                if (result.Result.IsSuccess()) {
                    return true; //success
                } else {//error
                    if (Logger.Instance.IsDebugEnabled) {
                        // The attempt index in the log is zero-based, so the first failure logs as
                        // #0.
                        Logger.Instance.DebugFormat(CultureInfo.InvariantCulture, "Read Signature Failed #{0} -- {1}", new object[] { i, result.Result.Message });
                    }
                }
                Thread.Sleep(500);
            }
            if (Logger.Instance.IsDebugEnabled) {
                Logger.Instance.DebugFormat(CultureInfo.InvariantCulture, "Abandoning reading signature for port {0}", new object[] { deviceInfo.PortNumber });
            }
            return false;
        }
        #endregion Public Static Methods
    }
}
