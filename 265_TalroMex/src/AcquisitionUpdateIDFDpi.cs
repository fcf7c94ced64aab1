using System;
using System.Collections.Generic;
using System.Linq;

// For CommLostEventHandler, CommLostEventArgs, LostControlEventArgs
using ZenmeTro;

using RA.IDF.BasicObjects;
using RA.IDF.DataModel;
using RA.IDF.StdDrive.DPI;
using RA.IDF.StdDrive.DPI.BasicParameters;
using RA.IDF.StdDrive.DPI.DeviceInfo;
using RA.IDF.StdDrive.DPI.NetworkIo;
using RA.IDF.StdDrive.DPI.Node;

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
            // Create the parameters update object
            m_parametersUpdate = new ParametersAcqUpdateIdfDpi(this);

            // Build list of device ports.
            List<StatusAcquisition> statusList = new List<StatusAcquisition>();
            // Status and control lists are built in the same loop, so each control entry is paired
            // with the status entry made for the same port.
            List<ControlAcquisition> controlList = new List<ControlAcquisition>();
            foreach (var RDdevInfo in deviceAccess.m_portDeviceInfo.Values)
            {
                // Pick virtual port if real port is not available.
                IDpiDeviceInfoClass devInfo = RDdevInfo.Real ?? RDdevInfo.Virtual;

                // A port whose owner carries no network IO data gets neither a status nor a
                // control entry, so it is absent from both collections.
                IDpiNetworkIo networkIO;
                if (!devInfo.Owner.Data_TryGetValue<IDpiNetworkIo>(out networkIO))
                    continue;

                // Create the status acq rep
                StatusAcqIdfDpi statusAcq = new StatusAcqIdfDpi(this, devInfo);
                // The status entry is added for every port with network IO, even when control will
                // not be offered for that port.
                statusList.Add(statusAcq);

                // Create the control acq rep only if network Io supported
                // and if not in read only mode and if device is ONLINE.
                bool bReadOnly = DeviceAccessObj.ReadOnlyMode;
                // The online state starts false so that, if IsDeviceOnline fails and leaves it
                // untouched, the port is treated as read-only and no control entry is made.
                bool bIsOnline = false; // Better to assume we are offline to start!!
                DeviceAccessObj.IsDeviceOnline(out bIsOnline); // WARNING: Ignoring this error
                // Being offline is folded into read-only: control entries exist only for drives
                // that were online when this object was built, and are not added later if the
                // drive comes online.
                bReadOnly |= !bIsOnline;
                if (networkIO.IsSupported && !bReadOnly) 
                    controlList.Add(new ControlAcqIdfDpi(this, devInfo, statusAcq));
            }

            // Create status and control update lists.
            m_statusUpdate = new StatusAcqCollectionIdfDpi(statusList);
            // The control collection may be empty when every port is read-only, offline or lacks
            // network IO support; its indexer then returns null for any port.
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
        protected internal TimedUpdates TimedUpdates { get; private set; }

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
            TimedUpdates = new TimedUpdates();
            TimedUpdates.Update += new EventHandler<TimedUpdateEventArgs>(TimedUpdates_Update);
        }

        /// <summary>
        /// Release unmanaged resources.
        /// </summary>
        internal void Dispose()
        {
            // Dispose of the TimedUpdates object
            TimedUpdates.Dispose();
        }

        #region TimedUpdates_Update
        /// <summary>
        /// Event handler.
        /// </summary>
        /// <param name="sender">Who sent this message.</param>
        /// <param name="e">TimedUpdateEventArgs.</param>
        private void TimedUpdates_Update(object sender, TimedUpdateEventArgs e)
        {
            // Ignore callback if destroying.
            if (AcqUpdate.IsDisposed)
                return;

            List<ParameterValue_ID> paramsValID = new List<ParameterValue_ID>();
            foreach (TimedUpdateInfo update in e.CurrentUpdates)
            {
                // Updates whose data or source are not DPI parameter values are skipped silently
                // rather than reported as failures.
                KindredData<DpiParameterData> internalValue = update.Data as KindredData<DpiParameterData>;
                IDpiBasicParameterValue param = update.DataSource as IDpiBasicParameterValue;

                ParameterID parID;
                KindredData<DpiParameterData> dpiScaledValue;

                // Update the Scaled value from the new Read value
                if ((internalValue != null) && (param != null) && DeviceAccess.GetParameter(param.Owner, out parID)
                    && param.Owner.TryConvertInternalToScaled(internalValue, false, out dpiScaledValue).IsSuccess)
                {
                    // The raw value is the internal data reinterpreted from unsigned to int, so
                    // values above int.MaxValue come out negative.
                    paramsValID.Add(new ParameterValue_ID(parID, dpiScaledValue.Value_String,
                                                          (int)internalValue.Value_Data.GetUIntToWrite(), new ParameterID()));
                }
            }

            // The event is raised even when no entry converted, so clients can receive an empty
            // list.
            AcqUpdate.FireParamUpdate(new Parameters_ValIDEventArgs(paramsValID));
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
            // UpdateRate is read as milliseconds; for example 250 gives a quarter-second interval,
            // and a negative value gives a negative TimeSpan.
            TimedUpdates.UpdateInterval = new TimeSpan(0, 0, 0, 0, UpdateRate);

            // At the shortest interval we get poor response to timeout messages.
            if (Priority == UpdatePriority.MaxPriority)
            {
                // At MaxPriority callbacks are sent only when values change, to leave bus time for
                // timeout messages.
                TimedUpdates.CallbackData = CallbackData.BufferChanges;
                TimedUpdates.CallbackFrequency = CallbackFrequency.IntervalIfChanges;
            }
            else
            {
                // At other priorities the latest values are sent every interval whether or not
                // they changed.
                TimedUpdates.CallbackData = CallbackData.LatestAlways;
                TimedUpdates.CallbackFrequency = CallbackFrequency.IntervalAlways;
            }

            TimedUpdates.StartUpdates();

            // Always 0; failures inside TimedUpdates are not reported through this return value.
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
            TimedUpdates.StopUpdates();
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
            // An unknown ID does not stop the loop: the known IDs are still added and -1 is
            // returned at the end.
            int iResult = 0;
            foreach (ParameterID iD in ParameterIDs)
            {
                IDpiBasicParameterItem par;
                if (DeviceAccess.GetParDiag(iD, out par))
                    TimedUpdates.ReadUpdates.Add(par.InternalValue);
                else
                    iResult = -1;
            }
            return iResult;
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
            // As in AddUpdate, unknown IDs set -1 while the remaining IDs are still removed.
            int iResult = 0;
            foreach (ParameterID iD in ParameterIDs)
            {
                IDpiBasicParameterItem par;
                if (DeviceAccess.GetParDiag(iD, out par))
                    TimedUpdates.ReadUpdates.Remove(par.InternalValue);
                else
                    iResult = -1;
            }
            return iResult;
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
            // The list is built fresh on every call; IDs that cannot be mapped back are left out
            // and the result is -1.
            ParameterIDs = new List<ParameterID>();
            int iResult = 0;
            foreach (IDpiBasicParameterValue internalValue in TimedUpdates.ReadUpdates)
            {
                ParameterID id;
                if (DeviceAccess.GetParameter(internalValue.Owner, out id))
                    ParameterIDs.Add(id);
                else
                    iResult = -1;
            }
            return iResult;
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
        private IDpiStatusBits m_statusInfo;
        private IDpiStatusTextValue m_statusTextInfo;
        private IDpiFeedback m_feedbackInfo;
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
        protected internal TimedUpdates TimedUpdates { get; private set; }

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="acqUpdate">Owner AcquisitionUpdateIDFDpi instance.</param>
        /// <param name="devInfo">Drive network info associated with this status instance.</param>
        internal StatusAcqIdfDpi(AcquisitionUpdateIDFDpi acqUpdate, IDpiDeviceInfoClass devInfo)
            : base(acqUpdate.DeviceAccess, (int)devInfo.Port.Number)
        {
            m_AcqUpdate = acqUpdate;

            m_devInfo = devInfo;

            // Polls every 500 ms and calls back only when a change has been buffered during the
            // interval.
            TimedUpdates = new TimedUpdates(new TimeSpan(0, 0, 0, 0, 500), 
                                   MessagePriority.MediumPriority, DataInvalidation.IgnoreInvalid, 
                                   CallbackData.BufferChanges, CallbackFrequency.IntervalIfChanges);

            m_statusInfo = devInfo.Owner.Data_GetValue<IDpiNetworkIo>().StatusBits;
            m_feedbackInfo = m_statusInfo.Owner.Feedback;
            m_statusTextInfo = devInfo.StatusText;

            // Status bits and feedback are listened to, not read, so their values arrive through
            // whatever else reads them.
            TimedUpdates.ListenUpdates.Add(m_statusInfo);
            TimedUpdates.ListenUpdates.Add(m_feedbackInfo.InternalValue);
            
            // The node's status feedback is read to drive the data that the listeners above
            // receive; its own updates match none of the branches in the handler.
            TimedUpdates.ReadUpdates.Add(devInfo.Node.StatusFeedback);
            TimedUpdates.ReadUpdates.Add(m_statusTextInfo);

            TimedUpdates.Update += TimedUpdates_Update;
        }

        /// <summary>
        /// Release unmanaged resources.
        /// </summary>
        internal void Dispose()
        {
            TimedUpdates.Dispose();
        }

        #region TimedUpdates_Update
        /// <summary>
        /// Event handler.
        /// </summary>
        /// <param name="sender">Who sent this message.</param>
        /// <param name="e">TimedUpdateEventArgs.</param>
        private void TimedUpdates_Update(object sender, TimedUpdateEventArgs e)
        {
            // Ignore callback if destroying.
            if (m_AcqUpdate.IsDisposed)
                return;

            bool bUpdated = false;
            foreach (var update in e.CurrentUpdates)
            {
                if (update.DataSource == m_statusInfo)
                {
                    m_status = (int)update.Data.Value_Integer;
                    bUpdated = true;
                }
                else if (update.DataSource == m_statusTextInfo)
                {
                    m_statusText = update.Data.Value_String;
                    bUpdated = true;
                }
                else if (update.DataSource == m_feedbackInfo.InternalValue)
                {
                    // Feedback is taken from the last read values rather than from update.Data, so
                    // the raw and scaled values come from the same read.
                    m_feedback = (int)m_feedbackInfo.InternalValue.LastRead.Value_Data.GetUIntToWrite();
                    m_fdbkText = m_feedbackInfo.ScaledValue.LastRead.Value_String;
                    bUpdated = true;
                }
            }

            // No callback is sent unless one of the three watched sources changed in this batch.
            if (!bUpdated)
                return;

            // Issue an update client callback with all status and feedback.
            m_AcqUpdate.FireStatusFeedbackUpdate(new StatusFeedbackEventArgs((int)m_devInfo.Port.Number, m_status,
                                                                             m_statusText, m_feedback, m_fdbkText));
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
            // StartUpdates is called outside the lock, so a concurrent stop can run between
            // setting the flag and starting the updates.
            lock (this)
                m_StatusRunning = true;

            TimedUpdates.StartUpdates();
            return 0;
        }

        /// <summary>
        /// Starts the control updates.
        /// </summary>
        internal void StartControlUpdates()
        {
            lock (this)
                m_ControlRunning = true;
            TimedUpdates.StartUpdates();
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

                if (!m_StatusRunning && !m_ControlRunning) // If no updates are running
                    TimedUpdates.StopUpdates();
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

                if (!m_StatusRunning && !m_ControlRunning) // If no updates are running
                    TimedUpdates.StopUpdates();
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
            // The text is empty on failure, so callers should check the return value before using
            // it.
            strStatusText = string.Empty;

            // Synchronously Read the text from the drive
            // TalroMex does not offer a priority for this procedure so just choose
            // a medium priority.
            var driveMsgRsp = m_devInfo.StatusText.SynchronousRead(MessagePriority.MediumPriority);

            if (!driveMsgRsp.ResultInfo.IsSuccess)
                return -1;

            strStatusText = driveMsgRsp.ResponseData.Value_Data;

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
        private IDpiControl m_controlInfo;
        private IDpiCommandBits m_commandInfo;
        private IDpiReference m_referenceInfo;
        private IDpiNetworkIo m_driveNetworkInfo;
        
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
            m_AcqUpdate = acqUpdate;
            m_devInfo = devInfo;
            m_controlInfo = m_devInfo.Node.Control;
            m_driveNetworkInfo = devInfo.Owner.Data_GetValue<IDpiNetworkIo>();
            m_commandInfo = m_driveNetworkInfo.CommandBits;
            m_referenceInfo = m_driveNetworkInfo.Reference;

            // Listen for lost control events.
            m_controlInfo.LostControl += m_controlInfo_LostControl;
        }

        /// <summary>
        /// Event handler.
        /// </summary>
        private void m_controlInfo_LostControl(object sender, ResponseMessage<Node> e)
        {
            // Forward the event to the AcquisitionUpdateIDFDpiobject.
            m_AcqUpdate.FireLostControl(new LostControlEventArgs(PortNumber, e.ResultInfo.ErrorMessage.Message));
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
            // A zero command and reference is written before control is released; its result is
            // ignored, so control is released even if this write fails.
            SetLogicCommandAndReference(0, 0);
            // Stop update
            ((m_AcqUpdate.Status[this.PortNumber]) as StatusAcqIdfDpi).StopControlUpdates();

            // Control updates are stopped before control is released, so no more status is polled
            // for control after this point.
            if (!m_controlInfo.StopControl().ResultInfo.IsSuccess)
                return -1;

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
            // DAPI does not support the Severe Timeout ON/CLEAR command for this device to make timeout occur.
            // Therefore we enable the drive do the timeouts.  If there is no communication in the drive timeout 
            // period (1 second NTC default), the drive will cut the motor.

            // Start list updates.
            ((m_AcqUpdate.Status[this.PortNumber]) as StatusAcqIdfDpi).StartControlUpdates();

            // Make request and set control.
            ResponseMessage driveRsp = m_controlInfo.StartControl(new TimeSpan(0, 0, Math.Max(1, DriveControlTimeout / 1000)));
            // The base class is called even when the drive refused control, and the result is
            // decided afterwards.
            base.StartControl(ref DriveControlTimeout);
                        
            if (!driveRsp.ResultInfo.IsSuccess)
                return -1;

            return 0;
        }
        #endregion

        #region Reference
        /// <summary>
        /// Control Acquisition reference value of the device.
        /// </summary>
        public override int Reference
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (int)m_referenceInfo.InternalValue.LastWritten.Value_Data.GetUIntToWrite(); }
            set
            {
                // The write throws on failure instead of returning a code, unlike
                // SetLogicCommandAndReference.
                var rspMsg = m_referenceInfo.InternalValue.SynchronousWrite(value.ToString(), MessagePriority.ImmediateOperation);
                if (!rspMsg.ResultInfo.IsSuccess)
                    throw new Exception(rspMsg.ResultInfo.ErrorMessage.Message);
            }
        }
        #endregion

        #region ReferenceText
        /// <summary>
        /// Control Acquisition reference text value (as displayed on drive keypad) of the device.
        /// </summary>
        public override string ReferenceText
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_referenceInfo.ScaledValue.LastWritten.Value_String; }
            set
            {
                var rspMsg = m_referenceInfo.ScaledValue.SynchronousWrite(value, MessagePriority.ImmediateOperation);
                if (!rspMsg.ResultInfo.IsSuccess)
                    throw new Exception(rspMsg.ResultInfo.ErrorMessage.Message);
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
            get { return (int)m_commandInfo.LastWritten.Value_Data; }
            set
            {
                // Send Message. Hook up does not happen here, but in SetLogicCommandAndReference()
                // because LogicCommand and Reference should be written together.
                m_commandInfo.SynchronousWrite((uint)value, MessagePriority.ImmediateOperation);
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
            // One write carries both reference and command, so the drive never sees a new command
            // paired with an old reference.
            var driveRsp = m_referenceInfo.InternalValue.SynchronousWrite((uint)nReference, (uint)nLogicCommand, 
                                                                          MessagePriority.ImmediateOperation);

            if (!driveRsp.ResultInfo.IsSuccess)
            {
                return -1;
            }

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
            var driveRsp = m_referenceInfo.ScaledValue.SynchronousWrite(strReference, (uint)nLogicCommand, 
                                                                        MessagePriority.ImmediateOperation);

            if (!driveRsp.ResultInfo.IsSuccess)
                return -1;

            return 0;
        }
        #endregion

        #region LogicStatus
        /// <summary>
        /// Control Acquisition logic status.
        /// </summary>
        public override int LogicStatus
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (int)m_driveNetworkInfo.StatusBits.LastRead.Value_Data; }
        }
        #endregion
        
        #region StatusText
        /// <summary>
        /// Control Acquisition status text (As would be displayed on the drive keypad).
        /// </summary>
        public override string StatusText 
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_devInfo.StatusText.LastRead.Value_Data; }
        }
        #endregion
        
        #region Feedback
        /// <summary>
        /// Control Acquisition feedback value.
        /// </summary>
        public override int Feedback
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (int)m_driveNetworkInfo.Feedback.InternalValue.LastRead.Value_Data.GetUIntToWrite(); }
        }
        #endregion
        
        #region FeedbackText
        /// <summary>
        /// Control Acquisition feedback text value (As would be displayed on the drive keypad).
        /// </summary>
        public override string FeedbackText 
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_driveNetworkInfo.Feedback.ScaledValue.LastRead.Value_String; }
        }
        #endregion
    }
    #endregion
}
