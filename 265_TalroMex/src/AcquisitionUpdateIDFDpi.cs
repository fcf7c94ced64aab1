using System;
using System.Collections.Generic;
using System.Linq;

// For CommLostEventHandler, CommLostEventArgs, LostControlEventArgs
using ZenmeTro;
using ra = ZenmeTro;
using udc = LORLEVEX;
using term = LORLEVEX.Model.Core;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DPI.FileGroups;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.ControlIo;
using LORLEVEX.Model.DPI.PeripheralPorts;
using LORLEVEX.Model.DPI.StatusEvent;
using LORLEVEX.Model.DPI.RatingTable;
using LORLEVEX.Model.DPI.DeviceLanguage;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace TalroMex
{
    #region AcquisitionUpdateIDFDpi

    /// <summary>
    /// Class implementing AcquisitionUpdate abstract class.
    /// </summary>
    class AcquisitionUpdateIDFDpi : AcquisitionUpdate
    {
        /// <summary>
        /// Only the status collection is disposed here; control entries are never disposed, so
        /// their LostControl subscriptions stay attached after Dispose.
        /// </summary>
        private ParametersAcqUpdateIdfDpi m_parametersUpdate;
        private StatusAcqCollectionIdfDpi m_statusUpdate;
        private ControlAcqCollectionIdfDpi m_controlUpdate;

        /// <summary>
        /// Downcast access to DeviceAccess instance.
        /// </summary>
        protected internal DeviceAccessIDFDpi DeviceAccess { get { return DeviceAccessObj as DeviceAccessIDFDpi; } }

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="deviceAccess">DeviceAccess instance that creats this.</param>
        /// <param name="commLostHandler">CommLostEventHandler instance that handles CommLost event.</param>
        protected internal AcquisitionUpdateIDFDpi(DeviceAccessIDFDpi deviceAccess, CommLostEventHandler commLostHandler)
            : base(deviceAccess, commLostHandler)
        {
            // Parameters
            this.m_parametersUpdate = new ParametersAcqUpdateIdfDpi(this);

            List<ra.StatusAcquisition> statusList = new List<ra.StatusAcquisition>();
            List<ra.ControlAcquisition> controlList = new List<ra.ControlAcquisition>();
            foreach (var portDev in deviceAccess.m_portDeviceInfo.Values)
            {
                // Ports without a real device fall back to their virtual device info, so status
                // and control still get built for them.
                var actInf = portDev.Real ?? portDev.Virtual;
                IDpiControlIoClass ctrl;
                // Only ports whose owner exposes control I/O get a status entry; other ports are
                // left out of both lists.
                if (actInf.Owner.Data.TryGetValue(out ctrl))
                {
                    var status = new StatusAcqIdfDpi(this, actInf);
                    statusList.Add(status);

                    //  This check is 'trying' to accept write access (mode)
                    bool readOnlyMode = this.DeviceAccessObj.ReadOnlyMode;
                    bool isOnline = false;
                    // The online result is read into isOnline, so an offline device is handled
                    // like read-only mode and gets no control entry.
                    this.DeviceAccessObj.IsDeviceOnline(out isOnline);
                    readOnlyMode = readOnlyMode || (isOnline == false);
                    // A control entry needs the port to support control and the device to be both
                    // writable and online when this object is built; state changes after
                    // construction do not add entries.
                    if (ctrl.IsSupported && (readOnlyMode == false))
                    {
                        controlList.Add(new ControlAcqIdfDpi(this, actInf, status));
                    }
                }
            }
            m_statusUpdate = new StatusAcqCollectionIdfDpi(statusList);
            m_controlUpdate = new ControlAcqCollectionIdfDpi(controlList);

        }

        /// <summary>
        /// The parameters update.
        /// </summary>
        public override IParametersAcquisition Parameters
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_parametersUpdate; }
        }

        /// <summary>
        /// The status update.
        /// </summary>
        public override StatusAcquisitionCollection Status
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_statusUpdate; }
        }

        /// <summary>
        /// The control update.
        /// </summary>
        public override ControlAcquisitionCollection Control
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_controlUpdate; }
        }

        /// <summary>
        /// Forwarding of CommLost event to the AcquisitionUpdate level.
        /// </summary>
        /// <param name="e">The LostControl event argument.</param>
        internal void FireCommLost(CommLostEventArgs e)
        {
            // CommLost is forwarded even after Dispose, unlike the parameter and status updates
            // below.
            OnCommLost(e);
        }

        /// <summary>
        /// Forwarding of LostControl event to the AcquisitionUpdate level.
        /// </summary>
        /// <param name="e">The LostControl event argument.</param>
        internal void FireLostControl(LostControlEventArgs e)
        {
            // LostControl is forwarded without a disposed check, so it can still reach clients
            // after Dispose.
            OnLostControl(e);
        }

        /// <summary>
        /// Forwarding of ParamUpdate event to the AcquisitionUpdate level.
        /// </summary>
        /// <param name="e">The Param event argument.</param>
        internal void FireParamUpdate(Parameters_ValIDEventArgs e)
        {
            // Ignore callback if destroying.
            if (IsDisposed)
                return;

            // The disposed check here and in the TimedUpdates handlers drops callbacks that arrive
            // on timer threads after Dispose has begun.
            OnParametersUpdate(e);
        }

        /// <summary>
        /// Forwarding of StatusFeedbackUpdate event to the AcquisitionUpdate level.
        /// </summary>
        /// <param name="e">The StatusFeedback event argument.</param>
        internal void FireStatusFeedbackUpdate(StatusFeedbackEventArgs e)
        {
            // Ignore callback if destroying.
            if (IsDisposed)
                return;

            OnStatusFeedbackUpdate(e);
        }

        /// <summary>
        /// Indicates that this object has been disposed.
        /// </summary>
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Release unmanaged resources.
        /// </summary>
        public override void Dispose()
        {
            // Call base class first just in case.
            base.Dispose();

            // Mark this object as disposed.
            IsDisposed = true;

            // Destroy the parameters update object
            m_parametersUpdate.Dispose();

            foreach (StatusAcqIdfDpi statusRep in m_statusUpdate)
                statusRep.Dispose();
            // But not the control update objects.
        }
    }
    #endregion

    #region  ParametersAcqUpdateIdfDpi
    // ===========================================================================
    //                   P A R A M E T E R   U P D A T E   C L A S S
    // ===========================================================================
    // This class only implements the IParametersAcquisition interface

    /// <summary>
    /// Class implementing IParametersAcquisition interface class.
    /// </summary>
    class ParametersAcqUpdateIdfDpi : IParametersAcquisition
    {
        /// <summary>
        /// Collects parameters for the MEAS callback.
        /// </summary>
        protected internal MultiUpdater TimedUpdates { get; private set; }

        /// <summary>
        /// Downcast access to the owner AcquisitionUpdate instance.
        /// </summary>
        protected internal AcquisitionUpdateIDFDpi AcqUpdate { get; private set; }

        /// <summary>
        /// Downcast access to DeviceAccess instance.
        /// </summary>
        protected internal DeviceAccessIDFDpi DeviceAccess { get; private set; }

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="acqUpdate">The owner AcquisitionUpdateIDFDpi instance.</param>
        protected internal ParametersAcqUpdateIdfDpi(AcquisitionUpdateIDFDpi acqUpdate)
        {
            // AcqUpdate must already have its DeviceAccess set, because the owner builds this
            // object inside its own constructor.
            AcqUpdate = acqUpdate;
            DeviceAccess = acqUpdate.DeviceAccess;

            // Build TimedUpdates class
            TimedUpdates = new MultiUpdater(DeviceAccess.m_dpiNode) { UpdateInterval = ThreadInvoker.InfiniteTimeout };
            TimedUpdates.Update += new EventHandler<UpdaterEventArgs>(TimedUpdates_Update);
        }

        /// <summary>
        /// Release unmanaged resources.
        /// </summary>
        internal void Dispose()
        {
            this.TimedUpdates.Close();
        }

        #region TimedUpdates_Update
        /// <summary>
        /// Event handler.
        /// </summary>
        /// <param name="sender">Who sent this message.</param>
        /// <param name="e">TimedUpdateEventArgs.</param>
        private void TimedUpdates_Update(object sender, UpdaterEventArgs e)
        {
            // A tick can arrive after the owner is disposed; skipping it keeps events from going
            // out on a disposed object.
            if (this.AcqUpdate.IsDisposed) return;

            var paramValues = new List<ParameterValue_ID>();
            foreach (var change in e.CurrentUpdates)
            {
                var data = change.Data as udc.Utilities.Datum<DpiParameterData>;
                var item = change.ChangingData as IDpiBasicParameterInternalValue;

                //Find parameterID
                ParameterID paraID;
                // Changes that are not parameter data, or that have no matching parameter ID, are
                // skipped and not reported.
                if ((data != null) &&
                    (item != null) && 
                    this.DeviceAccess.GetParameter(item.ParameterItem, out paraID ))
                {
                    //Convert to udc internal value to drvApi Value
                    var dpiParam = item.ParameterItem.ConvertInternalToScaled(data,
                              MMDVType.Value);
                    // The value is sent both as scaled text and as the raw internal word cast to
                    // int; the last ID argument is always empty.
                    paramValues.Add(new ParameterValue_ID(paraID, dpiParam.String, (int)data.Value.GetUIntToWrite(), new ParameterID()));
                }
            }
            // Create ra.ParameterValue_ID collection
            this.AcqUpdate.FireParamUpdate(new ra.Parameters_ValIDEventArgs(paramValues));
        }
        #endregion

        #region StartUpdates
        /// <summary>
        /// Start the parameter updates.<br/>
        /// TalroMex implementation: Ignoring nPortValue parameter.
        /// </summary>
        /// <param name="UpdateRate">Update rate in milliseconds.</param>
        /// <param name="Priority">Priority level.</param>
        /// <returns>
        /// Success = 0<br/>
        /// Failure < 0
        /// </returns>
        public int StartUpdates(int UpdateRate, UpdatePriority Priority)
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
        #endregion

        #region StopUpdates
        /// <summary>
        /// Stop a previous issued StartUpdates call.<br/>
        /// Ignoring parameter nPort value.
        /// </summary>
        /// <returns>
        /// Success = 0<br/>
        /// Failure < 0
        /// </returns>
        public int StopUpdates()
        {
            // An infinite interval pauses polling but keeps the registered items, so StartUpdates
            // resumes with the same set.
            this.TimedUpdates.UpdateInterval = udc.Utilities.ThreadInvoker.InfiniteTimeout;
            return 0;
        }
        #endregion

        #region AddUpdate
        /// <summary>
        /// Add parameters to the updates list.<br/>
        /// The complete list of parameters will be sent to the client.<br/>
        /// Ignoring the nPortValue parameter.
        /// </summary>
        /// <param name="ParameterIDs">List of ParameterID to add.</param>
        /// <returns>0 = success. Negative = failure.</returns>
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
        #endregion

        #region RemoveUpdate
        /// <summary>
        /// Remove parameters from the updates list.<br/>
        /// The complete list of parameters will be sent to the client.<br/>
        /// Ignoring the nPortValue parameter.
        /// </summary>
        /// <param name="ParameterIDs">List of ParameterID to remove.</param>
        /// <returns>0 = success. Negative = failure.</returns>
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
        #endregion

        #region GetUpdate
        /// <summary>
        /// Get the list of parameter currently enabled for update on the specified port.<br/>
        /// Ignoring the nPortValue parameter.
        /// </summary>
        /// <param name="ParameterIDs">List of ParameterID.</param>
        /// <returns>0 = success. Negative = failure.</returns>
        public int GetUpdate(out List<ParameterID> ParameterIDs)
        {
            //Start drv API return
            ParameterIDs = new List<ParameterID>();

            int IDResult = 0;
            // Every item is cast to the parameter internal-value type, so only such values may be
            // added to TimedUpdates.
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
    #endregion

    #region StatusAcqCollectionIdfDpi
    /// <summary>
    /// DPI implementation of the StatusAcquisitionCollection class.
    /// </summary>
    class StatusAcqCollectionIdfDpi : StatusAcquisitionCollection
    {
        internal StatusAcqCollectionIdfDpi(IList<StatusAcquisition> list) : base(list)
        {
        }

        /// <summary>
        /// Returns the StatusAcquisition representative for the specified port.
        /// </summary>
        /// <param name="nPortValue">The port number.</param>
        /// <returns>The appropriate StatusAcquisition instance.</returns>
        public override StatusAcquisition this[int nPortValue]
        {
            get
            {
                // Port values are used directly as list positions, so ports are expected to be
                // numbered from 0 with no gaps in the order they were added.
                if (nPortValue < 0 || nPortValue >= this.Count)
                    throw new ArgumentException();
                else
                    return Items[nPortValue];
            }
        }
    }
    #endregion
    
    #region StatusAcqIDF
    /// <summary>
    /// Class implementing StatusAcquisition abstract class.
    /// </summary>
    class StatusAcqIdfDpi : StatusAcquisition
    {
        private AcquisitionUpdateIDFDpi m_AcqUpdate;
        private IDpiDeviceInfoClass m_devInfo;
        private IStdDriveStatusValue m_statusInfo;
        private IDpiStatusTextValue m_statusTextInfo;
        private IStdDriveRefFdbkItem m_feedbackInfo;
        private bool m_StatusRunning;
        /// <summary>
        /// Status and control both share one TimedUpdates; these flags make sure it stops only when
        /// neither of them still needs it.
        /// </summary>
        private bool m_ControlRunning;

        // Callback data saved to do a single callback rep for all StatusAcquisition
        private string m_statusText = string.Empty;
        private int m_status;
        /// <summary>
        /// The feedback text starts as "0" so the first callback before any feedback read still
        /// shows a number.
        /// </summary>
        private string m_fdbkText = default(int).ToString();
        private int m_feedback;

        /// <summary>
        /// Collects status and feedback for the MEAS callback.
        /// </summary>
        protected internal MultiUpdater TimedUpdatesRead { get; private set; }
        protected internal MultiUpdater TimedUpdatesListen { get; private set; }

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="acqUpdate">Owner AcquisitionUpdateIDFDpi instance.</param>
        /// <param name="devInfo">Drive network info associated with this status instance.</param>
        internal StatusAcqIdfDpi(AcquisitionUpdateIDFDpi acqUpdate, IDpiDeviceInfoClass devInfo)
            : base(acqUpdate.DeviceAccess, (int)devInfo.Port.Number)
        {
            this.m_AcqUpdate = acqUpdate;
            this.m_devInfo = devInfo;

            //Setup Timer for Feedback and Status text
            this.TimedUpdatesRead = new udc.Model.Core.MultiUpdater(this.m_devInfo.Node);
            // Both updaters start paused; StartUpdates or StartControlUpdates set their polling
            // interval.
            this.TimedUpdatesRead.UpdateInterval = udc.Utilities.ThreadInvoker.InfiniteTimeout;
            this.TimedUpdatesRead.MessagePriority = udc.Utilities.Message.MessagePriority.Low;
            this.TimedUpdatesRead.CallbackData = term.CallbackData.AllReturned;

            this.TimedUpdatesListen = new udc.Model.Core.MultiUpdater(this.m_devInfo.Node);
            this.TimedUpdatesListen.UpdateInterval = udc.Utilities.ThreadInvoker.InfiniteTimeout;
            this.TimedUpdatesListen.MessagePriority = udc.Utilities.Message.MessagePriority.Low;
            this.TimedUpdatesListen.CallbackData = term.CallbackData.AllReturned;

            var ctrlIo = this.m_devInfo.Owner.Data.GetValue<IDpiControlIoClass>();
            this.m_statusInfo = ctrlIo.Status;
            this.m_feedbackInfo = ctrlIo.Feedback;
            this.m_statusTextInfo = this.m_devInfo.StatusText;
            // Feedback is registered only when a status value exists; the feedback item is assumed
            // non-null here.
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

        /// <summary>
        /// Release unmanaged resources.
        /// </summary>
        internal void Dispose()
        {
            this.TimedUpdatesRead.Close();
            this.TimedUpdatesListen.Close();
        }

        #region TimedUpdates_Update
        /// <summary>
        /// Event handler.
        /// </summary>
        /// <param name="sender">Who sent this message.</param>
        /// <param name="e">TimedUpdateEventArgs.</param>
        private void TimedUpdates_Update(object sender, UpdaterEventArgs e)
        {
            if (this.m_AcqUpdate.IsDisposed) return;

            bool valChanged = false;
            foreach (var change in e.CurrentUpdates)
            {
                if (change.ChangingData == this.m_statusInfo)
                {
                    this.m_status = (int)((udc.Utilities.Datum<uint>)change.Data).Value;
                    valChanged = true;
                }
                else if (change.ChangingData == this.m_statusTextInfo)
                {
                    // A change in status text alone sets no flag, so it goes out only with the
                    // next status or feedback change.
                    this.m_statusText = change.Data.String;
                }
                else if (this.m_feedbackInfo.IsNotNull() &&
                         (change.ChangingData == this.m_feedbackInfo.InternalValue))
                {
#pragma warning disable 0251
                    this.m_feedback = this.m_feedbackInfo.InternalValue.Data.Value.Int32;
                    this.m_fdbkText = this.m_feedbackInfo.ScaledValue.Data.String;
#pragma warning restore 0251
                    valChanged = true;
                }
            }
            // Skipping the event here means text-only changes are not reported on their own.
            if (!valChanged) return;
            this.m_AcqUpdate.FireStatusFeedbackUpdate(
                new ra.StatusFeedbackEventArgs((int)this.m_devInfo.Port.Number,
                this.m_status,
                this.m_statusText,
                this.m_feedback,
                this.m_fdbkText));
        }
        #endregion

        #region StartUpdates
        /// <summary>
        /// Start the Status and Feedback updates.<br/>
        /// DPI implementation: does not use the Port number.
        /// </summary>
        /// <returns>0 = success. Negative = failure.</returns>
        public override int StartUpdates()
        {
            lock (this)
            {
                m_StatusRunning = true;
            }
            // Both callers poll every 500 ms. TimedUpdatesListen never gets an interval in these
            // files.
            this.TimedUpdatesRead.UpdateInterval = new System.TimeSpan(0, 0, 0, 0, 500);


            return 0;
        }

        /// <summary>
        /// Starts the control updates.
        /// </summary>
        internal void StartControlUpdates()
        {
            lock (this)
            {
                m_ControlRunning = true;
            }
            this.TimedUpdatesRead.UpdateInterval = new System.TimeSpan(0, 0, 0, 0, 500);
        }
        #endregion

        #region StopUpdates
        /// <summary>
        /// Stop the Status and Feedback updates.<br/>
        /// DPI implementation: does not use the Port number.
        /// </summary>
        /// <returns>0 = success. Negative = failure.</returns>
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

        /// <summary>
        /// Stops the control updates.
        /// </summary>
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
        #endregion

        #region GetStatusText
        /// <summary>
        /// Gets the drive status text.<br/>
        /// DPI Implementation: Does not use the status parameter.
        /// </summary>
        /// <param name="strStatusText">The status text string.</param>
        /// <returns>0 = success. Negative = failure.</returns>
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
    #endregion

    // ---------------------------------------------------
    // ACQUISITION UPDATE CONTROL
    // ---------------------------------------------------

    #region ControlAcqCollectionIdfDpi
    /// <summary>
    /// DPI implementation of ControlAcquisitionCollection.
    /// </summary>
    class ControlAcqCollectionIdfDpi : ControlAcquisitionCollection
    {
        internal ControlAcqCollectionIdfDpi(IList<ControlAcquisition> list) : base(list)
        {
        }

        /// <summary>
        /// Returns the Control Acquisition for the given port.
        /// </summary>
        /// <param name="nPortValue">The port number.</param>
        /// <returns>The control acquisition instance.</returns>
        public override ControlAcquisition this[int nPortValue]
        {
            get
            {
                // Unlike the status indexer, an out-of-range port returns null instead of
                // throwing, so callers must check for null.
                if (nPortValue < 0 || nPortValue >= this.Count) // Port numbers already adjusted.
                    return null;
                else
                    return Items[nPortValue];
            }
        }
    }
    #endregion

    #region ControlAcqIdfDpi
    /// <summary>
    /// DPI Implementation of ControlAcquisition.
    /// </summary>
    class ControlAcqIdfDpi : ControlAcquisition
    {
        private AcquisitionUpdateIDFDpi m_AcqUpdate;
        private IDpiDeviceInfoClass m_devInfo;
        private IStdDriveControl m_controlInfo;
        private IStdDriveCommandValue m_commandInfo;
        private IStdDriveReferenceItem m_referenceInfo;
        private IStdDriveControlIoClass m_driveNetworkInfo;
        
        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="acqUpdate">Owner AcquisitionUpdateIDFDpi instance.</param>
        /// <param name="devInfo">Drive network info associated with this status instance.</param>
        /// <param name="statusAcq">StatusAcquisition associated with this Control.</param>
        internal ControlAcqIdfDpi(AcquisitionUpdateIDFDpi acqUpdate, IDpiDeviceInfoClass devInfo,
                                  StatusAcquisition statusAcq)
            : base(acqUpdate.DeviceAccess, (int)devInfo.Port.Number, statusAcq)
        {
            this.m_AcqUpdate = acqUpdate;
            this.m_devInfo = devInfo;
            this.m_controlInfo = this.m_devInfo.Node.Control;
            this.m_driveNetworkInfo = this.m_devInfo.Owner.Data.GetValue<udc.Model.StdDrive.ControlIo.IStdDriveControlIoClass>();
            this.m_commandInfo = this.m_driveNetworkInfo.Command;
            this.m_referenceInfo = this.m_driveNetworkInfo.Reference;
            this.m_controlInfo.LostControl += this.m_controlInfo_LostControl;
        }

        /// <summary>
        /// Event handler.
        /// </summary>
        private void m_controlInfo_LostControl(object sender, Result e)
        {
            if (e.IsError())
            {
                this.m_AcqUpdate.FireLostControl(new ra.LostControlEventArgs(this.PortNumber, e?.Message ?? string.Empty));
            }
        }

        /// <summary>
        /// Release unmanaged resources.
        /// </summary>
        internal void Dispose()
        {
        }

        #region StopControl
        /// <summary>
        /// Stop control (relinquish control of the drive).
        /// </summary>
        /// <returns>0 = success. Negative = failure.</returns>
        /// <remarks>Overrides StopControl in DAPI, called from DriveControl::Stop()</remarks>
        public override int StopControl()
        {
            if (!this.m_controlInfo.IsControlling) return 0;

            // Command and reference are zeroed while control is still held, because writes are
            // ignored once control is lost.
            this.SetLogicCommandAndReference(0, 0);
            ((m_AcqUpdate.Status[this.PortNumber]) as StatusAcqIdfDpi).StopControlUpdates();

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
        #endregion

        #region StartControl
        /// <summary>
        /// Start control (acquire control of the drive).
        /// </summary>
        /// <param name="DriveControlTimeout"></param>
        /// <returns>0 = success. Negative = failure.</returns>
        /// <remarks>
        /// Overrides StartControl in RADrvAPI, called from DriveControl::Start()<br/>
        /// DAPI implementation does not support DriveControlTimeout.
        /// </remarks>
        public override int StartControl(ref int DriveControlTimeout)
        {
            ((m_AcqUpdate.Status[this.PortNumber]) as StatusAcqIdfDpi).StartControlUpdates();

            try
            {
                using (var token = new udc.Utilities.TaskToken())
                {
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
        #endregion

        #region Reference
        /// <summary>
        /// Control Acquisition reference value of the device.
        /// </summary>
        public override int Reference
        {
            get { return this.m_referenceInfo.InternalValue.Data.Value.Int32; }
            set
            {
                // Writes done without control are dropped silently, while failed writes throw.
                if (!this.m_controlInfo.IsControlling) return;
                
                var result = this.m_referenceInfo.InternalValue.SynchronousWrite(new udc.Utilities.Int32Float { Int32 = value });
                if (!result.IsSuccess()) throw new System.Exception(result.Message);
            }
        }
        #endregion

        #region ReferenceText
        /// <summary>
        /// Control Acquisition reference text value (as displayed on drive keypad) of the device.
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
        #endregion

        #region LogicCommand
        /// <summary>
        /// Control Acquisition logic command.
        /// </summary>
        public override int LogicCommand
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (int)this.m_commandInfo.Data.Value; }
            set
            {
                if (!this.m_controlInfo.IsControlling) return;
                // The write result is ignored here, unlike Reference, which throws on failure.
                this.m_commandInfo.SynchronousWrite((uint)value);
            }
        }
        #endregion

        #region SetLogicCommandAndReference
        /// <summary>
        /// Set the Control Acquisition Logic Command and Reference.
        /// </summary>
        /// <param name="nLogicCommand">The logic command.</param>
        /// <param name="nReference">The reference value.</param>
        /// <returns>0 = success. Negative = failure.</returns>
        public override int SetLogicCommandAndReference(int nLogicCommand, int nReference)
        {
            // Without control we are in passive mode so don't write any data
            if (!this.m_controlInfo.IsControlling) return 0;
            
            var result = this.m_devInfo.Node.CommandReference.SynchronousWrite(
                                    new udc.Model.DPI.Node.CommandReference((uint)nLogicCommand, (uint)nReference));
            if (!result.IsSuccess()) return -1;

            return 0;
        }
        #endregion

        #region SetLogicCommandAndReference
        /// <summary>
        /// Set the Control Acquisition Logic Command and Reference.
        /// </summary>
        /// <param name="nLogicCommand">The logic command.</param>
        /// <param name="strReference">The reference text value.</param>
        /// <returns>0 = success. Negative = failure.</returns>
        public override int SetLogicCommandAndReference(int nLogicCommand, string strReference)
        {
            // Without control we are in passive mode so don't write any data
            if (!this.m_controlInfo.IsControlling) return 0;

            udc.Utilities.Datum<double> scaledValue = null;
            if (DataExtensions.TryGetData(this.m_referenceInfo.ScaledValue, strReference, System.DateTime.UtcNow, out scaledValue).IsError()) return -1;
            udc.Utilities.Datum<udc.Utilities.Int32Float> internalValue;
            if (this.m_referenceInfo.TryConvertScaledToInternal(scaledValue, out internalValue).IsError()) return -1;

            // The internal reference is written as a float made from its Int32 value, while the
            // int overload writes a uint.
            var result = this.m_devInfo.Node.CommandReference.SynchronousWrite(
                                    new udc.Model.DPI.Node.CommandReference((uint)nLogicCommand, (float)internalValue.Value.Int32));
            if (!result.IsSuccess()) return -1;

            return 0;
        }
        #endregion

        #region LogicStatus
        /// <summary>
        /// Control Acquisition logic status.
        /// </summary>
        public override int LogicStatus
        {
            get { return (int)this.m_driveNetworkInfo.Status.Data.Value; }
        }
        #endregion
        
        #region StatusText
        /// <summary>
        /// Control Acquisition status text (As would be displayed on the drive keypad).
        /// </summary>
        public override string StatusText 
        {
            get { return this.m_devInfo.StatusText.Data.Value; }
        }
        #endregion
        
        #region Feedback
        /// <summary>
        /// Control Acquisition feedback value.
        /// </summary>
        public override int Feedback
        {
            get { return this.m_driveNetworkInfo.Feedback.InternalValue.Data.Value.Int32; }
        }
        #endregion
        
        #region FeedbackText
        /// <summary>
        /// Control Acquisition feedback text value (As would be displayed on the drive keypad).
        /// </summary>
        public override string FeedbackText 
        {
            get { return this.m_driveNetworkInfo.Feedback.ScaledValue.Data.String; }
        }
        #endregion
    }
    #endregion
}
