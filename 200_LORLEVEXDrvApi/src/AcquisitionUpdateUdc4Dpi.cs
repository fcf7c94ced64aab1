/*
 * Adapts a DPI device-access object to the ra acquisition interfaces: parameter polling, per-port
 * status and feedback reporting, and per-port drive control. The AcquisitionUpdateUdc4Dpi
 * constructor walks the port device infos and creates one status object for each port that has DPI
 * control IO. It adds a control object only when that control IO is supported and the device is
 * writable and online. MultiUpdater callbacks deliver changes, which the parameter and status
 * classes turn into ra event args and raise through the Fire methods of the acquisition object.
 * Once Dispose sets IsDisposed, later callbacks return without raising events. Each control object
 * starts and stops its status object's polling through shared running flags.
 */
using ZenmeTro;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading; 
using ra = ZenmeTro;
using udc = LORLEVEX;
using term = LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.ControlIo;
using LORLEVEX.Model.DPI.DeviceInfo;

namespace LORLEVEX.DrvApi
{
    /// <summary>
    /// Owns the parameter updater and the status and control collections, and is the one place
    /// their events are raised from.
    /// </summary>
    internal class AcquisitionUpdateUdc4Dpi : ra.AcquisitionUpdate
    {
        #region Fields
        private ParametersAcqUpdateUdc4Dpi m_parametersUpdate;    

        private StatusAcqCollectionIdfDpi m_statusUpdate;        
        private ControlAcqCollectionIdfDpi m_controlUpdate;  
        #endregion

        #region Access Properties
        /// <summary>
        /// Uses 'as', so this is null if the base device-access object is of another type.
        /// </summary>
        protected internal DeviceAccessUdc4Dpi DeviceAccess
        {
            get { return this.DeviceAccessObj as DeviceAccessUdc4Dpi; }
        }
        #endregion

        protected internal AcquisitionUpdateUdc4Dpi(DeviceAccessUdc4Dpi deviceAccess,
                                                 ra.CommLostEventHandler commLostHandler)
            : base(deviceAccess, commLostHandler)
        {
            // Parameters
            var firstPort = deviceAccess.m_portDeviceInfo.Values.First();
            // The parameter updater is bound to the node of the first port, using the real device
            // info if present and the virtual one otherwise; First() throws
            // InvalidOperationException if there are no ports.
            this.m_parametersUpdate = new ParametersAcqUpdateUdc4Dpi(this, (firstPort.Real ?? firstPort.Virtual).Node);

            List<ra.StatusAcquisition> statusList = new List<ra.StatusAcquisition>();
            List<ra.ControlAcquisition> controlList = new List<ra.ControlAcquisition>();
            foreach (var portDev in deviceAccess.m_portDeviceInfo.Values)
            {
                var actInf = portDev.Real ?? portDev.Virtual;
                IDpiControlIoClass ctrl;
                // Ports whose owner data holds no DPI control-IO class get neither a status nor a
                // control object.
                if (actInf.Owner.Data.TryGetValue(out ctrl))
                {
                    var status = new StatusAcqIdfDpi(this, actInf);
                    statusList.Add(status);

                    //  This check is 'trying' to accept write access (mode)
                    bool readOnlyMode = this.DeviceAccessObj.ReadOnlyMode;
                    // A device reported offline is treated like read-only mode, so no control
                    // object is created for it.
                    bool isOnline = false;
                    this.DeviceAccessObj.IsDeviceOnline(out isOnline);
                    readOnlyMode = readOnlyMode || (isOnline == false);
                    if (ctrl.IsSupported && (readOnlyMode == false))
                    {
                        // The control object keeps the status object so that starting and stopping
                        // control also starts and stops status polling.
                        controlList.Add(new ControlAcqIdfDpi(this, actInf, status));
                    }
                }
            }
            // Both collections keep the order in which ports were enumerated, and their indexers
            // use that position.
            m_statusUpdate = new StatusAcqCollectionIdfDpi(statusList);
            m_controlUpdate = new ControlAcqCollectionIdfDpi(controlList);

        }

        #region Public
        public override ra.IParametersAcquisition Parameters
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_parametersUpdate; }
        }
        public override ra.StatusAcquisitionCollection Status
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_statusUpdate; }
        }
        public override ra.ControlAcquisitionCollection Control
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return this.m_controlUpdate; }
        }
        #endregion

        #region Called Throughout class
        internal void FireCommLost(ra.CommLostEventArgs e)
        {
            this.OnCommLost(e);
        }
        internal void FireLostControl(ra.LostControlEventArgs e)
        {
            this.OnLostControl(e);
        }
        internal void FireParamUpdate(ra.Parameters_ValIDEventArgs e)
        {
            // Guards against updater callbacks that arrive after Dispose.
            if (this.IsDisposed) return;
                        
            this.OnParametersUpdate(e);
        }
        internal void FireStatusFeedbackUpdate(ra.StatusFeedbackEventArgs e)
        {
            if (this.IsDisposed) return;

            this.OnStatusFeedbackUpdate(e);
        }
        #endregion

        #region Dispose
        public bool IsDisposed { get; private set; }
        /// <summary>
        /// The base is disposed first and the flag set before the updaters close, so callbacks
        /// racing with the close see IsDisposed and return early.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            this.IsDisposed = true;
            this.m_parametersUpdate.Dispose();
            // The cast holds because the constructor adds only StatusAcqIdfDpi objects to this
            // collection.
            foreach (StatusAcqIdfDpi stat in this.m_statusUpdate)
            {
                stat.Dispose();
            }
        }
        #endregion
    }

    /// <summary>
    /// Polls a caller-chosen set of parameter internal values through one MultiUpdater and reports
    /// each round as a list of ParameterValue_ID.
    /// </summary>
    internal class ParametersAcqUpdateUdc4Dpi : ra.IParametersAcquisition
    {
        protected internal udc.Model.Core.MultiUpdater TimedUpdates { get; private set; }
        protected internal AcquisitionUpdateUdc4Dpi AcqUpdate { get; private set; }
        protected internal DeviceAccessUdc4Dpi DeviceAccess { get; private set; }

        protected internal ParametersAcqUpdateUdc4Dpi(AcquisitionUpdateUdc4Dpi acqUpdate,term.INode node)
        {
            this.AcqUpdate = acqUpdate;
            this.DeviceAccess = acqUpdate.DeviceAccess;

            this.TimedUpdates = new term.MultiUpdater(node);
            // Every polling round ends in TimedUpdates_Update, which raises the parameter event on
            // the owner.
            this.TimedUpdates.Update += this.TimedUpdates_Update;
        }

        internal void Dispose()
        {
            this.TimedUpdates.Close();
        }

        /// <summary>
        /// Keeps only changes whose data is a Datum&lt;DpiParameterData&gt; and whose item maps
        /// back to a ParameterID, and converts each one to its scaled form. The event is raised
        /// even when no change qualifies, with an empty list.
        /// </summary>
        private void TimedUpdates_Update(object sender, term.UpdaterEventArgs e)
        {
            if (this.AcqUpdate.IsDisposed) return;

            var paramValues = new List<ParameterValue_ID>();
            foreach (var change in e.CurrentUpdates)
            {
                var data = change.Data as udc.Utilities.Datum<DpiParameterData>;
                var item = change.ChangingData as IDpiBasicParameterInternalValue;

                //Find parameterID
                ParameterID paraID;
                if ((data != null) &&
                    (item != null) && 
                    this.DeviceAccess.GetParameter(item.ParameterItem, out paraID ))
                {
                    //Convert to udc internal value to drvApi Value
                    var dpiParam = item.ParameterItem.ConvertInternalToScaled(data,
                              MMDVType.Value);
                    // The raw value is a uint cast to int, so in an unchecked context 0xFFFFFFFF
                    // is reported as -1.
                    paramValues.Add(new ParameterValue_ID(paraID, dpiParam.String, (int)data.Value.GetUIntToWrite(), new ParameterID()));
                }
            }
            // Create ra.ParameterValue_ID collection
            this.AcqUpdate.FireParamUpdate(new ra.Parameters_ValIDEventArgs(paramValues));
        }

        #region Drv Override method
        /// <summary>
        /// UpdateRate is in milliseconds, so 250 gives a 250 ms interval. Both priority branches
        /// select AllReturned, so Priority does not change the callback data. The method always
        /// returns 0.
        /// </summary>
        public int StartUpdates(int UpdateRate, ra.UpdatePriority Priority)
        {
            //Thread callback running parameter update
            this.TimedUpdates.UpdateInterval = new System.TimeSpan(0, 0, 0, 0, UpdateRate);

            if (Priority == ra.UpdatePriority.UpdateOnChange)
            {
                this.TimedUpdates.CallbackData = term.CallbackData.AllReturned;
            }
            else
            {
                this.TimedUpdates.CallbackData = term.CallbackData.AllReturned;
            }
            return 0;
        }

        public int StopUpdates()
        {
            // An infinite interval stops polling, but the registered items stay in place for a
            // later StartUpdates.
            this.TimedUpdates.UpdateInterval = udc.Utilities.ThreadInvoker.InfiniteTimeout;
            return 0;
        }

        /// <summary>
        /// An unknown ID sets the result to -1 but does not stop the loop. For IDs [A, unknown, B],
        /// A and B are added and -1 is returned.
        /// </summary>
        public int AddUpdate(List<ParameterID> ParameterIDs)
        {
            int result = 0;

            foreach (var item in ParameterIDs)
            {
                udc.Model.DPI.BasicParameters.IDpiBasicParameterItem szItem;
                if (DeviceAccess.GetParDiag(item, out szItem) == false)
                {
                    result = -1;
                }
                else
                {
                    // Store the value as the internal value object            
                    this.TimedUpdates.Items.Add(szItem.InternalValue);
                }
            }

            return result;
        }

        /// <summary>
        /// Mirrors AddUpdate: unknown IDs give -1 while the known ones are still removed.
        /// </summary>
        public int RemoveUpdate(List<ParameterID> ParameterIDs)
        {
            int result = 0;
            
            foreach (var item in ParameterIDs)
            {
                udc.Model.DPI.BasicParameters.IDpiBasicParameterItem szItem;
                if (DeviceAccess.GetParDiag(item, out szItem) == false)
                {
                    result = -1;
                }
                else
                { 
                    // Store the value as the internal value object            
                    this.TimedUpdates.Items.Remove(szItem.InternalValue);
                }
            }

            return result;
        }

        /// <summary>
        /// Maps the registered items back to IDs. On -1 the list holds only the items that could be
        /// mapped.
        /// </summary>
        public int GetUpdate(out List<ParameterID> ParameterIDs)
        {
            //Start drv API return
            ParameterIDs = new List<ParameterID>();

            int IDResult = 0;
            foreach (udc.Model.DPI.BasicParameters.IDpiBasicParameterInternalValue item in this.TimedUpdates.Items)
            {
                ParameterID tmpParaId;
                if (!DeviceAccess.GetParameter(item.ParameterItem, out tmpParaId))
                {
                    IDResult = -1;

                }
                else
                {
                    ParameterIDs.Add(tmpParaId);
                }
            }


            return IDResult;
        }
        #endregion
    }

    /// <summary>
    /// Indexes by position in the list and throws on an out-of-range index, unlike the control
    /// collection, which returns null.
    /// </summary>
    internal class StatusAcqCollectionIdfDpi : ra.StatusAcquisitionCollection
    {
        internal StatusAcqCollectionIdfDpi(IList<ra.StatusAcquisition> list)
            : base(list)
        { }

        public override ra.StatusAcquisition this[int nPortValue]
        {
            get
            {
                if ((nPortValue < 0) || (nPortValue >= this.Count))
                {
                    throw new System.ArgumentException();
                }

                return this.Items[nPortValue];
            }
        }
    }

    /// <summary>
    /// Tracks one port with two updaters that share one handler. The Read updater polls the node's
    /// status feedback and the status text. The Listen updater holds the status word and the
    /// feedback internal value.
    /// </summary>
    internal class StatusAcqIdfDpi : ra.StatusAcquisition
    {
        private AcquisitionUpdateUdc4Dpi m_AcqUpdate;
        private IDpiDeviceInfoClass m_devInfo;
        private udc.Model.StdDrive.ControlIo.IStdDriveStatusValue m_statusInfo;
        private udc.Model.DPI.DeviceInfo.IDpiStatusTextValue m_statusTextInfo;
        private udc.Model.StdDrive.ControlIo.IStdDriveRefFdbkItem m_feedbackInfo;

        /// <summary>
        /// Read polling may stop only when both of these flags are false, because status and
        /// control share it.
        /// </summary>
        private bool m_StatusRunning;
        private bool m_ControlRunning;

        protected internal udc.Model.Core.MultiUpdater TimedUpdatesRead { get; private set; }
        protected internal udc.Model.Core.MultiUpdater TimedUpdatesListen { get; private set; }

        internal StatusAcqIdfDpi(AcquisitionUpdateUdc4Dpi acqUpdate, IDpiDeviceInfoClass devInfo)
            : base(acqUpdate.DeviceAccess, (int)devInfo.Port.Number)
        {
            this.m_AcqUpdate = acqUpdate;
            this.m_devInfo = devInfo;

            //Setup Timer for Feedback and Status text
            this.TimedUpdatesRead = new udc.Model.Core.MultiUpdater(this.m_devInfo.Node);
            // Both updaters start idle; only the Read interval is changed later, by the Start
            // methods.
            this.TimedUpdatesRead.UpdateInterval = udc.Utilities.ThreadInvoker.InfiniteTimeout;
            this.TimedUpdatesRead.MessagePriority = udc.Utilities.Message.MessagePriority.Low;
            this.TimedUpdatesRead.CallbackData = term.CallbackData.AllReturned;

            this.TimedUpdatesListen = new udc.Model.Core.MultiUpdater(this.m_devInfo.Node);
            this.TimedUpdatesListen.UpdateInterval = udc.Utilities.ThreadInvoker.InfiniteTimeout;
            this.TimedUpdatesListen.MessagePriority = udc.Utilities.Message.MessagePriority.Low;
            this.TimedUpdatesListen.CallbackData = term.CallbackData.AllReturned;

            // GetValue is expected to succeed, because the owner only builds this class after
            // TryGetValue has found the control-IO class.
            var ctrlIo = this.m_devInfo.Owner.Data.GetValue<IDpiControlIoClass>();
            this.m_statusInfo = ctrlIo.Status;
            this.m_feedbackInfo = ctrlIo.Feedback;
            this.m_statusTextInfo = this.m_devInfo.StatusText;
            // Without a status item the feedback is not listened for either.
            if (this.m_statusInfo.IsNotNull())
            {
                this.TimedUpdatesListen.Items.Add(this.m_statusInfo);
                this.TimedUpdatesListen.Items.Add(this.m_feedbackInfo.InternalValue);
            }

            this.TimedUpdatesRead.Items.Add(this.m_devInfo.Node.StatusFeedback);
            this.TimedUpdatesRead.Items.Add(this.m_statusTextInfo);

            // Set items and Callback Hookup
            this.TimedUpdatesRead.Update += TimedUpdates_Update;
            this.TimedUpdatesListen.Update += TimedUpdates_Update;

        }

        internal void Dispose()
        {
            this.TimedUpdatesRead.Close();
            this.TimedUpdatesListen.Close();
        }

        /// <summary>
        /// Cached last values. Each event carries all four, so a status change is reported with the
        /// most recent feedback and text, and the feedback text reads "0" until a feedback arrives.
        /// </summary>
        int m_status;
        int m_feedback;
        string m_statusText = string.Empty;
        string m_fdbkText = 0.ToString();
        /// <summary>
        /// Status or feedback changes cause an event. A status-text change is only stored and goes
        /// out with the next status or feedback event.
        /// </summary>
        private void TimedUpdates_Update(object sender, term.UpdaterEventArgs e)
        {
            if (this.m_AcqUpdate.IsDisposed) return;

            bool valChanged = false;
            foreach (var change in e.CurrentUpdates)
            {
                if (change.ChangingData == this.m_statusInfo)
                {
                    // The status datum is unboxed as a uint, then cast to int.
                    this.m_status = (int)((udc.Utilities.Datum<uint>)change.Data).Value;
                    valChanged = true;
                }
                else if (change.ChangingData == this.m_statusTextInfo)
                {
                    this.m_statusText = change.Data.String;
                }
                else if (this.m_feedbackInfo.IsNotNull() &&
                         (change.ChangingData == this.m_feedbackInfo.InternalValue))
                {
#pragma warning disable 0251
                    // Reads the item's current Data rather than change.Data, so the value may be
                    // newer than the change that triggered the callback.
                    this.m_feedback = this.m_feedbackInfo.InternalValue.Data.Value.Int32;
                    this.m_fdbkText = this.m_feedbackInfo.ScaledValue.Data.String;
#pragma warning restore 0251
                    valChanged = true;
                }
            }
            // No event is raised for rounds that changed only the status text or items not tracked
            // here.
            if (!valChanged) return;
            this.m_AcqUpdate.FireStatusFeedbackUpdate(
                new ra.StatusFeedbackEventArgs((int)this.m_devInfo.Port.Number,
                this.m_status,
                this.m_statusText,
                this.m_feedback,
                this.m_fdbkText));
        }

        #region Drv Override method
        /// <summary>
        /// Marks status as running under the lock and starts 500 ms polling of the Read updater.
        /// The method always returns 0.
        /// </summary>
        public override int StartUpdates()
        {
            lock (this)
            {
                m_StatusRunning = true;
            }
            this.TimedUpdatesRead.UpdateInterval = new System.TimeSpan(0, 0, 0, 0, 500);


            return 0;
        }

        internal void StartControlUpdates()
        {
            lock (this)
            {
                m_ControlRunning = true;
            }
            this.TimedUpdatesRead.UpdateInterval = new System.TimeSpan(0, 0, 0, 0, 500);
        }

        /// <summary>
        /// Clears only the status flag. If control updates are still running, polling continues;
        /// for example, after start control, start status and stop status, the 500 ms polling stays
        /// on.
        /// </summary>
        public override int StopUpdates()
        {
            lock (this)
            {
                m_StatusRunning = false;
                if ((m_StatusRunning == false) && (m_ControlRunning == false))
                {
                    this.TimedUpdatesRead.UpdateInterval = udc.Utilities.ThreadInvoker.InfiniteTimeout;
                }
            }
            return 0;
        }

        internal void StopControlUpdates()
        {
            lock (this)
            {
                m_ControlRunning = false;
                if ((m_StatusRunning == false) && (m_ControlRunning == false))
                {
                    this.TimedUpdatesRead.UpdateInterval = udc.Utilities.ThreadInvoker.InfiniteTimeout;
                }
            }
        }

        /// <summary>
        /// Reads the text from the device synchronously instead of using the cached value. On
        /// failure it returns -1 with an empty string.
        /// </summary>
        public override int GetStatusText(out string strStatusText)
        {
            strStatusText = string.Empty;
            udc.Utilities.Response<udc.Utilities.Datum<string>> response = this.m_devInfo.StatusText.SynchronousRead();
            if (!response.Result.IsSuccess())
                return -1;
            
            strStatusText = response.Data.Value;

            return 0;
        }
        #endregion
    }

    /// <summary>
    /// An out-of-range position returns null instead of throwing.
    /// </summary>
    internal class ControlAcqCollectionIdfDpi : ra.ControlAcquisitionCollection
    {
        internal ControlAcqCollectionIdfDpi(IList<ra.ControlAcquisition> list)
            : base(list)
        { }

        public override ra.ControlAcquisition this[int nPortValue]
        {
            get
            {
                if ((nPortValue < 0) || (nPortValue >= this.Count))
                {
                    return null;
                }

                return this.Items[nPortValue];
            }
        }

    }

    /// <summary>
    /// Drives one port. Writes happen only while this node holds control and are otherwise ignored,
    /// and control loss is raised on the owner.
    /// </summary>
    internal class ControlAcqIdfDpi : ra.ControlAcquisition
    {
        #region Fields
        private AcquisitionUpdateUdc4Dpi m_AcqUpdate;
        private IDpiDeviceInfoClass m_devInfo;
        private udc.Model.StdDrive.Node.IStdDriveControl m_controlInfo;
        private udc.Model.StdDrive.ControlIo.IStdDriveCommandValue m_commandInfo;
        private udc.Model.StdDrive.ControlIo.IStdDriveReferenceItem m_referenceInfo;
        private udc.Model.StdDrive.ControlIo.IStdDriveControlIoClass m_driveNetworkInfo;
        private StatusAcqIdfDpi m_statusAcq;
        #endregion

        internal ControlAcqIdfDpi(AcquisitionUpdateUdc4Dpi acqUpdate, IDpiDeviceInfoClass devInfo, ra.StatusAcquisition statusAcq)
            : base(acqUpdate.DeviceAccess, (int)devInfo.Port.Number, statusAcq)
        {
            this.m_AcqUpdate = acqUpdate;
            this.m_devInfo = devInfo;
            this.m_statusAcq = statusAcq as StatusAcqIdfDpi;
            this.m_controlInfo = this.m_devInfo.Node.Control;
            this.m_driveNetworkInfo = this.m_devInfo.Owner.Data.GetValue<udc.Model.StdDrive.ControlIo.IStdDriveControlIoClass>();
            this.m_commandInfo = this.m_driveNetworkInfo.Command;
            this.m_referenceInfo = this.m_driveNetworkInfo.Reference;
            this.m_controlInfo.LostControl += this.m_controlInfo_LostControl;
        }

        /// <summary>
        /// Only error results count as lost control; a successful result raises nothing.
        /// </summary>
        private void m_controlInfo_LostControl(object sender, udc.Utilities.Result e)
        {
            if (e.IsError())
            {
                this.m_AcqUpdate.FireLostControl(new ra.LostControlEventArgs(this.PortNumber, e?.Message ?? string.Empty));
            }
        }

        internal void Dispose()
        { }

        #region Drv Override method
        /// <summary>
        /// Does nothing and returns 0 when not controlling, so status polling is left unchanged in
        /// that case. The zero command and reference are written first, while control is still
        /// held, because SetLogicCommandAndReference ignores writes once control is gone.
        /// </summary>
        public override int StopControl()
        {
            if (!this.m_controlInfo.IsControlling) return 0;

            this.SetLogicCommandAndReference(0, 0);
            this.m_statusAcq.StopControlUpdates();

            try
            {
                using (var token = new udc.Utilities.TaskToken())
                {
                    this.m_controlInfo.StopControl(token);
                }
            }
            catch
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Control updates start before control is requested. Any exception from the start calls
        /// gives -1.
        /// </summary>
        public override int StartControl(ref int DriveControlTimeout)
        {
            this.m_statusAcq.StartControlUpdates();

            try
            {
                using (var token = new udc.Utilities.TaskToken())
                {
                    // The millisecond timeout becomes whole seconds, at least 1: 2500 gives 2 s
                    // and 500 gives 0, which is raised to 1 s.
                    this.m_controlInfo.StartControl(token, new System.TimeSpan(0, 0, System.Math.Max(1, DriveControlTimeout / 1000)));
                    base.StartControl(ref DriveControlTimeout);
                }
            }
            catch
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// The getter returns the cached internal value without a device read. The setter ignores
        /// values silently when not controlling and throws if the write fails.
        /// </summary>
        public override int Reference
        {
            get { return this.m_referenceInfo.InternalValue.Data.Value.Int32; }
            set
            {
                if (!this.m_controlInfo.IsControlling) return;
                
                var result = this.m_referenceInfo.InternalValue.SynchronousWrite(new udc.Utilities.Int32Float { Int32 = value });
                if (!result.IsSuccess()) throw new System.Exception(result.Message);
            }
        }

        /// <summary>
        /// The text is parsed against the scaled item; a parse failure or a failed write throws.
        /// </summary>
        public override string ReferenceText
        {
            get { return this.m_referenceInfo.ScaledValue.Data.String; }
            set
            {
                if (!this.m_controlInfo.IsControlling) return;
                
                udc.Utilities.Datum<double> datValue = null;
                udc.Utilities.Result result = DataExtensions.TryGetData(this.m_referenceInfo.ScaledValue, value, System.DateTime.UtcNow, out datValue);
                if (!result.IsSuccess()) throw new System.Exception(result.Message);

                result = this.m_referenceInfo.ScaledValue.SynchronousWrite(datValue.Value);
                if (!result.IsSuccess()) throw new System.Exception(result.Message);
            }
        }

        /// <summary>
        /// The int is cast to uint for the write, so -1 is written as 0xFFFFFFFF in an unchecked
        /// context.
        /// </summary>
        public override int LogicCommand
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (int)this.m_commandInfo.Data.Value; }
            set
            {
                if (!this.m_controlInfo.IsControlling) return;
                // A failed write throws, as Reference does.
                var result = this.m_commandInfo.SynchronousWrite((uint)value);
                if (!result.IsSuccess()) throw new System.Exception(result.Message);
            }
        }

        /// <summary>
        /// Command and reference go to the device in one CommandReference write. A failure returns
        /// -1 instead of throwing.
        /// </summary>
        public override int SetLogicCommandAndReference(int nLogicCommand, int nReference)
        {
            // Without control we are in passive mode so don't write any data
            if (!this.m_controlInfo.IsControlling) return 0;
            
            var result = this.m_devInfo.Node.CommandReference.SynchronousWrite(
                                    new udc.Model.DPI.Node.CommandReference((uint)nLogicCommand, (uint)nReference));
            if (!result.IsSuccess()) return -1;

            return 0;
        }
#pragma warning disable 0251
        /// <summary>
        /// The text is parsed to a scaled value and converted to the internal value. The internal
        /// Int32 is then passed as a float to the CommandReference constructor, and any parse or
        /// conversion error gives -1.
        /// </summary>
        public override int SetLogicCommandAndReference(int nLogicCommand, string strReference)
        {
            // Without control we are in passive mode so don't write any data
            if (!this.m_controlInfo.IsControlling) return 0;

            udc.Utilities.Datum<double> scaledValue = null;
            if (DataExtensions.TryGetData(this.m_referenceInfo.ScaledValue, strReference, System.DateTime.UtcNow, out scaledValue).IsError()) return -1;
            udc.Utilities.Datum<udc.Utilities.Int32Float> internalValue;
            if (this.m_referenceInfo.TryConvertScaledToInternal(scaledValue, out internalValue).IsError()) return -1;

            var result = this.m_devInfo.Node.CommandReference.SynchronousWrite(
                                    new udc.Model.DPI.Node.CommandReference((uint)nLogicCommand, (float)internalValue.Value.Int32));
            if (!result.IsSuccess()) return -1;

            return 0;
        }
#pragma warning restore 0251

        /// <summary>
        /// These getters return the items' cached data and do not read from the device.
        /// </summary>
        public override int LogicStatus
        {
            get { return (int)this.m_driveNetworkInfo.Status.Data.Value; }
        }
 
        public override string StatusText
        {
            get { return this.m_devInfo.StatusText.Data.Value; }
        }

        public override int Feedback
        {
            get { return this.m_driveNetworkInfo.Feedback.InternalValue.Data.Value.Int32; }
        }

        public override string FeedbackText
        {
            get { return this.m_driveNetworkInfo.Feedback.ScaledValue.Data.String; }
        }
        #endregion
    }

}
