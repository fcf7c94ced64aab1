using ZenmeTro;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.ControlIo;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.DSI.Diagnostics;
using LORLEVEX.Model.DSI.DpiExtensions;
using LORLEVEX.Model.DSI.FileGroups;
using LORLEVEX.Model.DSI.Faults;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System; // For Math
using System.Collections.Generic; // For IList<T>

namespace TalroMex
{
    #region AcquisitionUpdateIDFDsi
    // ===========================================================================
    //              A C Q U I S I T I O N   U P D A T E   C L A S S
    // ===========================================================================
    // This class only implements the AcquisitionUpdate abstract class, since it is the
    // AcquisitionUpdate container class. Methods are AcquisitionUpdate specific, so they
    // must call methods in other classes to do their work.

    /// <summary>
    /// Class implementing AcquisitionUpdate abstract class.
    /// </summary>
    public class AcquisitionUpdateIDFDsi : AcquisitionUpdate
    {
        private ParametersAcqUpdateIdfDsi m_parametersUpdate;
        private StatusAcqCollectionIdfDsi m_statusUpdate;
        private ControlAcqCollectionIdfDsi m_controlUpdate;
        
        /// <summary>
        /// Downcast access to DeviceAccess instance.
        /// </summary>
        protected internal DeviceAccessIDFDsi DeviceAccess { get { return this.DeviceAccessObj as DeviceAccessIDFDsi; } }
        
        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="deviceAccess">DeviceAccess instance that creats this.</param>
        /// <param name="commLostHandler">CommLostEventHandler instance that handles CommLost event.</param>
        protected internal AcquisitionUpdateIDFDsi(DeviceAccessIDFDsi deviceAccess,CommLostEventHandler commLostHandler) 
            : base(deviceAccess, commLostHandler)
        {
            // Create the parameters update object
            m_parametersUpdate = new ParametersAcqUpdateIdfDsi(this);

            // Build list of device ports.
            List<StatusAcquisition> statusList = new List<StatusAcquisition>();
            List<ControlAcquisition> controlList = new List<ControlAcquisition>();
            foreach (IDsiDeviceInfoClass devInfo in deviceAccess.m_PortDeviceInfo.Values)
            {
                IDsiControlIoClass driveNetworkIO;
                if (!devInfo.Owner.Data.TryGetValue<IDsiControlIoClass>(out driveNetworkIO))
                    continue;

                // Create the status acq rep
                StatusAcqIdfDsi statusAcq = new StatusAcqIdfDsi(this, devInfo);
                statusList.Add(statusAcq);

                // Create the control acq rep only if drive network io supported.
                if (driveNetworkIO.IsSupported)
                    controlList.Add(new ControlAcqIdfDsi(this, devInfo, statusAcq));
            }

            // Create status and control update lists.
            m_statusUpdate = new StatusAcqCollectionIdfDsi(statusList);
            m_controlUpdate = new ControlAcqCollectionIdfDsi(controlList);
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
            OnCommLost(e);
        }

        /// <summary>
        /// Forwarding of LostControl event to the AcquisitionUpdate level.
        /// </summary>
        /// <param name="e">The LostControl event argument.</param>
        internal void FireLostControl(LostControlEventArgs e)
        {
            OnLostControl(e);
        }

        /// <summary>
        /// Forwarding of ParamUpdate event to the AcquisitionUpdate level.
        /// </summary>
        /// <param name="e">The Param event argument.</param>
        internal void FireParamUpdate(Parameters_ValIDEventArgs e)
        {
            OnParametersUpdate(e);
        }

        /// <summary>
        /// Forwarding of StatusFeedbackUpdate event to the AcquisitionUpdate level.
        /// </summary>
        /// <param name="e">The StatusFeedback event argument.</param>
        internal void FireStatusFeedbackUpdate(StatusFeedbackEventArgs e)
        {
            OnStatusFeedbackUpdate(e);
        }

        /// <summary>
        /// Release unmanaged resources.
        /// </summary>
        public override void Dispose()
        {
            // Call base class first just in case.
            base.Dispose();

            // Destroy the parameters update object
            m_parametersUpdate.Dispose();

            // As in the DPI adapter, control entries are left undisposed.
            foreach (StatusAcqIdfDsi statusRep in m_statusUpdate)
                statusRep.Dispose();
            // But not the control update objects.
        }
    }
    #endregion

    #region  ParametersAcqUpdateIdfDsi
    // ===========================================================================
    //                   P A R A M E T E R   U P D A T E   C L A S S
    // ===========================================================================
    // This class only implements the IParametersAcquisition interface

    /// <summary>
    /// Class implementing IParametersAcquisition interface class.
    /// </summary>
    class ParametersAcqUpdateIdfDsi : IParametersAcquisition
    {
        /// <summary>
        /// Collects parameters for the MEAS callback.
        /// </summary>
        protected internal MultiUpdater TimedUpdates { get; private set; }

        /// <summary>
        /// Downcast access to the owner AcquisitionUpdate instance.
        /// </summary>
        protected internal AcquisitionUpdateIDFDsi AcqUpdate { get; private set; }

        /// <summary>
        /// Downcast access to DeviceAccess instance.
        /// </summary>
        protected internal DeviceAccessIDFDsi DeviceAccess { get; private set; }

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="acqUpdate">The owner AcquisitionUpdateIDFDsi instance.</param>
        protected internal ParametersAcqUpdateIdfDsi(AcquisitionUpdateIDFDsi acqUpdate)
        {
            AcqUpdate = acqUpdate;
            DeviceAccess = acqUpdate.DeviceAccess;

            // Build TimedUpdates class
            TimedUpdates = new MultiUpdater(DeviceAccess.m_DsiNode) { UpdateInterval = ThreadInvoker.InfiniteTimeout };
            TimedUpdates.Update += new EventHandler<UpdaterEventArgs>(TimedUpdates_Update);
        }

        /// <summary>
        /// Release unmanaged resources.
        /// </summary>
        internal void Dispose()
        {
            // Dispose of the TimedUpdates object
            TimedUpdates.Close();
        }

        #region TimedUpdates_Update
        /// <summary>
        /// Event handler.
        /// </summary>
        /// <param name="sender">Who sent this message.</param>
        /// <param name="e">TimedUpdateEventArgs.</param>
        private void TimedUpdates_Update(object sender, UpdaterEventArgs e)
        {
            List<ParameterValue_ID> paramsValID = new List<ParameterValue_ID>();
            foreach (UpdateInfo update in e.CurrentUpdates)
            {
                Datum<DsiInternalValue> internalValue = update.Data as Datum<DsiInternalValue>;
                IDsiParameterInternalValue param = update.ChangingData as IDsiParameterInternalValue;

                ParameterID parID;
                Datum<DsiScaledValue> dsiScaledValue;

                // Update the Scaled value from the new Read value
                if ((internalValue != null) && (param != null) && DeviceAccess.GetParameter(param.ParameterItem, out parID)
                    && (dsiScaledValue = param.ParameterItem.ConvertInternalToScaled(internalValue, false)) != null)
                {
                    // Only ports whose owner has drive network IO data get a status entry; unlike
                    // DPI, control is not limited by read-only mode or online state.
                    paramsValID.Add(new ParameterValue_ID(parID, dsiScaledValue.String,
                                                          internalValue.Value.Value, new ParameterID()));
                }
            }

            // The event is raised even when the list is empty.
            AcqUpdate.FireParamUpdate(new Parameters_ValIDEventArgs(paramsValID));
        }
        #endregion

        #region StartUpdates
        /// <summary>
        /// Start the parameter updates.
        /// </summary>
        /// <param name="UpdateRate">Update rate in milliseconds.</param>
        /// <param name="Priority">Priority level.</param>
        /// <returns>
        /// Success = 0<br/>
        /// Failure < 0
        /// </returns>
        public int StartUpdates(int UpdateRate, UpdatePriority Priority)
        {
            // UpdateRate is in milliseconds; for example 1000 gives one callback per second at
            // most.
            TimedUpdates.UpdateInterval = new TimeSpan(0, 0, 0, 0, UpdateRate);

            // At the shortest interval we get poor response to timeout messages.
            if (Priority == UpdatePriority.UpdateOnChange)
            {
                TimedUpdates.CallbackData = CallbackData.OnlyChanged;
            }
            else
            {
                TimedUpdates.CallbackData = CallbackData.AllReturned;
            }

            return 0;
        }
        #endregion
        #region StopUpdates
        /// <summary>
        /// Stop a previous issued StartUpdates call.
        /// </summary>
        /// <returns>
        /// Success = 0<br/>
        /// Failure < 0
        /// </returns>
        public int StopUpdates()
        {
            TimedUpdates.UpdateInterval = ThreadInvoker.InfiniteTimeout;
            return 0;
        }
        #endregion

        #region AddUpdate
        /// <summary>
        /// Add parameters to the updates list.<br/>
        /// The complete list of parameters will be sent to the client.
        /// </summary>
        /// <param name="ParameterIDs">List of ParameterID to add.</param>
        /// <returns>0 = success. Negative = failure.</returns>
        public int AddUpdate(List<ParameterID> ParameterIDs)
        {
            int iResult = 0;
            foreach (ParameterID iD in ParameterIDs)
            {
                IDsiParameterItem par;
                if (DeviceAccess.GetParDiag(iD, out par))
                    TimedUpdates.Items.Add(par.InternalValue);
                else
                    iResult = -1;
            }
            return iResult;
        }
        #endregion
        #region RemoveUpdate
        /// <summary>
        /// Remove parameters from the updates list.<br/>
        /// The complete list of parameters will be sent to the client.
        /// </summary>
        /// <param name="ParameterIDs">List of ParameterID to remove.</param>
        /// <returns>0 = success. Negative = failure.</returns>
        public int RemoveUpdate(List<ParameterID> ParameterIDs)
        {
            int iResult = 0;
            foreach (ParameterID iD in ParameterIDs)
            {
                IDsiParameterItem par;
                if (DeviceAccess.GetParDiag(iD, out par))
                    TimedUpdates.Items.Remove(par.InternalValue);
                else
                    iResult = -1;
            }
            return iResult;
        }
        #endregion

        #region GetUpdate
        /// <summary>
        /// Get the list of parameter currently enabled for update.
        /// </summary>
        /// <param name="ParameterIDs">List of ParameterID.</param>
        /// <returns>0 = success. Negative = failure.</returns>
        public int GetUpdate(out List<ParameterID> ParameterIDs)
        {
            ParameterIDs = new List<ParameterID>();
            int iResult = 0;
            foreach (IDsiParameterInternalValue internalValue in TimedUpdates.Items)
            {
                ParameterID id;
                if (DeviceAccess.GetParameter(internalValue.ParameterItem, out id))
                    ParameterIDs.Add(id);
                else
                    iResult = -1;
            }
            return iResult;
        }
        #endregion
    }
    #endregion
#if DUPLICATE_OF_SEPARATE_FILES // the status and control classes below stand in full in StatusAcqCollectionIdfDsi.cs and ControlAcqCollectionIdfDsi.cs
    #region StatusAcqCollectionIdfDsi
    /// <summary>
    /// DSI implementation of the StatusAcquisitionCollection class.
    /// </summary>
    class StatusAcqCollectionIdfDsi : StatusAcquisitionCollection
    {
        internal StatusAcqCollectionIdfDsi(IList<StatusAcquisition> list) : base(list)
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
                if (nPortValue < 0 || nPortValue >= this.Count)
                    throw new System.ArgumentException();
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
    class StatusAcqIdfDsi : StatusAcquisition
    {
        private AcquisitionUpdateIDFDsi m_AcqUpdate;
        private IDsiDeviceInfoClass m_devInfo;
        private IDsiStatusInternalValue m_statusInfo;
        private IDsiFeedbackScaledValue m_feedbackInfo;
        private bool m_StatusRunning;
        private bool m_ControlRunning;
        
        // Callback data saved to do a single callback rep for all StatusAcquisition
        private string m_statusText = string.Empty;
        private int m_status;
        private string m_fdbkText = default(int).ToString();
        private int m_feedback;

        /// <summary>
        /// Collects status and feedback for the MEAS callback.
        /// </summary>
        protected internal TimedUpdates TimedUpdates { get; private set; }

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="acqUpdate">Owner AcquisitionUpdateIDFDsi instance.</param>
        /// <param name="devInfo">Drive network info associated with this status instance.</param>
        internal StatusAcqIdfDsi(AcquisitionUpdateIDFDsi acqUpdate, IDsiDeviceInfoClass devInfo)
            : base(acqUpdate.DeviceAccess, devInfo.Port.Number)
        {
            m_AcqUpdate = acqUpdate;

            m_devInfo = devInfo;
            
            // Status polls at low priority and always calls back at each interval, unlike the DPI
            // version, which calls back only on change.
            TimedUpdates = new TimedUpdates(new TimeSpan(0, 0, 0, 0, Timings.ParameterUpdateIntervalMilliseconds), 
                                            MessagePriority.LowPriority, DataInvalidation.IgnoreInvalid, 
                                            CallbackData.LatestAlways, CallbackFrequency.IntervalAlways);

            IDsiControlIoClass driveNetwork = devInfo.Owner.Data_GetValue<IDsiControlIoClass>();
            m_statusInfo = driveNetwork.StatusInfo_Internal;
            m_feedbackInfo = driveNetwork.Feedback_Scaled;


            TimedUpdates.ListenUpdates.Add(m_statusInfo);
            TimedUpdates.ListenUpdates.Add(m_feedbackInfo.InternalValue);

            // Only the scaled feedback is read; status arrives through listening alone.
            TimedUpdates.ReadUpdates.Add(m_feedbackInfo);

            TimedUpdates.Update += new EventHandler<TimedUpdateEventArgs>(TimedUpdates_Update);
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
            // The DSI handler has no disposed check, so it can fire after the owner has been
            // disposed.
            bool bUpdated = false;
            foreach (var update in e.CurrentUpdates)
            {
                if (update.DataSource == m_statusInfo)
                {
                    m_status = (int)update.Data.Value_Integer;
                    bUpdated = true;
                }
                else if (update.DataSource == m_feedbackInfo.InternalValue)
                {
                    // Both feedback values come from LastRead, so the raw and text forms stay
                    // consistent with each other.
                    m_feedback = m_feedbackInfo.InternalValue.LastRead.Value_Data.Value;
                    m_fdbkText = m_feedbackInfo.LastRead.Value_String;
                    bUpdated = true;
                }
            }

            if (!bUpdated)
                return;

            // Issue an update client callback with all status and feedback.
            m_AcqUpdate.FireStatusFeedbackUpdate(new StatusFeedbackEventArgs(m_devInfo.Port.Number, m_status,
                                                                             m_statusText, m_feedback, m_fdbkText));
        }
        #endregion

        #region StartUpdates
        /// <summary>
        /// Start the Status and Feedback updates.<br/>
        /// DSI implementation: does not use the Port number.
        /// </summary>
        /// <returns>0 = success. Negative = failure.</returns>
        public override int StartUpdates()
        {
            lock (this)
            {
                m_StatusRunning = true;
            }

            TimedUpdates.StartUpdates();
            return 0;
        }
        #endregion
        #region StopUpdates
        /// <summary>
        /// Stop a previous issued StartUpdates call.<br/>
        /// DSI implementation: does not use the Port number.
        /// </summary>
        /// <returns>0 = success. Negative = failure.</returns>
        public override int StopUpdates()
        {
            lock (this)
            {
                m_StatusRunning = false;

                // This test is always true once the flag is cleared, so the updates stop even
                // while control still uses them.
                if (!m_StatusRunning) // If no updates are running
                    TimedUpdates.StopUpdates();
            }
            return 0;
        }
        #endregion
    }
    #endregion

    // ---------------------------------------------------
    // ACQUISITION UPDATE CONTROL
    // ---------------------------------------------------

    #region ControlAcqCollectionIdfDsi
    /// <summary>
    /// DSI implementation of ControlAcquisitionCollection.
    /// </summary>
    class ControlAcqCollectionIdfDsi : ControlAcquisitionCollection
    {
        internal ControlAcqCollectionIdfDsi(IList<ControlAcquisition> list) : base(list)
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
                // An out-of-range port returns null.
                if (nPortValue < 0 || nPortValue >= this.Count) // Port numbers already adjusted.
                    return null;
                else
                    return Items[nPortValue];
            }
        }
    }
    #endregion

    #region ControlAcqIdfDsi
    /// <summary>
    /// DSI Implementation of ControlAcquisition.
    /// </summary>
    class ControlAcqIdfDsi : ControlAcquisition
    {
        private AcquisitionUpdateIDFDsi m_AcqUpdate;
        private IDsiDeviceInfoClass m_devInfo;
        private IDsiCommandCode m_commandInfo;
        private IDsiReferenceScaledValue m_referenceInfo;

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="acqUpdate">Owner AcquisitionUpdateIDFDsi instance.</param>
        /// <param name="devInfo">Drive network info associated with this status instance.</param>
        /// <param name="statusAcq">StatusAcquisition associated with this Control.</param>
        internal ControlAcqIdfDsi(AcquisitionUpdateIDFDsi acqUpdate, IDsiDeviceInfoClass devInfo, StatusAcquisition statusAcq)
            : base((DeviceAccess)acqUpdate.DeviceAccess, devInfo.Port.Number, statusAcq)
        {
            m_AcqUpdate = acqUpdate;

            m_devInfo = devInfo;

            IDsiControlIoClass driveNetworkInfo = devInfo.Owner.Data_GetValue<IDsiControlIoClass>();
            m_commandInfo = driveNetworkInfo.Command;
            m_referenceInfo = driveNetworkInfo.Reference_Scaled;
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
            // Control is released without first zeroing command and reference, and the status
            // polling started by StartControl is not stopped.
            ResponseMessage driveRsp = m_devInfo.DriveMaster.StopControl();
            if (!driveRsp.ResultInfo.IsSuccess)
                return -1;

            return 0;
        }
        #endregion
        #region StartControl
        /// <summary>
        /// Start control (acquire control of the drive).
        /// </summary>
        /// <param name="DriveControlTimeout">The severe errror timeout in milliseconds.</param>
        /// <returns>0 = success. Negative = failure.</returns>
        /// <remarks>. Overrides StartControl in DAPI, called from DriveControl::Start()</remarks>
        public override int StartControl(ref int DriveControlTimeout)
        {
            // Start list updates.
            ((m_AcqUpdate.Status[this.PortNumber]) as StatusAcqIdfDsi).TimedUpdates.StartUpdates();

            // Make request and set control.
            ResponseMessage driveRsp = m_devInfo.DriveMaster.StartControl(new TimeSpan(0, 0, Math.Max(1, DriveControlTimeout / 1000)));
            // The base class is called regardless of the drive's reply.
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
                var rsp = m_referenceInfo.InternalValue.SynchronousWrite(value);
                if (!rsp.ResultInfo.IsSuccess)
                    throw new Exception(rsp.ResultInfo.ErrorMessage.Message);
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
            get { return m_referenceInfo.LastWritten.Value_String; }
            set
            {
                var rsp = m_referenceInfo.SynchronousWrite(value);
                if (!rsp.ResultInfo.IsSuccess)
                    throw new Exception(rsp.ResultInfo.ErrorMessage.Message);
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
            get { return m_commandInfo.LastWritten.Value_Data.Value; }
            set
            {
                // Send Message. Hook up does not happen here, but in SetLogicCommandAndReference()
                // because LogicCommand and Reference should be written together.
                var rsp = m_commandInfo.SynchronousWrite(value);
                if (!rsp.ResultInfo.IsSuccess)
                    throw new Exception(rsp.ResultInfo.ErrorMessage.Message);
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
            // Write reference, then write command.
            var driveRsp = m_referenceInfo.InternalValue.SynchronousWrite((uint)nReference);
            // If the reference write fails, the command is never written, so the drive keeps its
            // old command.
            if(!driveRsp.ResultInfo.IsSuccess)
                return -1;

            // The command should be written *last* in case the command triggers the drive
            // to take the reference in case of a DriveCOMM board installed.
            driveRsp = m_commandInfo.SynchronousWrite(nLogicCommand);
            if (!driveRsp.ResultInfo.IsSuccess)
                return -1;

            return 0;
        }

        /// <summary>
        /// Set the Control Acquisition Logic Command and Reference.
        /// </summary>
        /// <param name="nLogicCommand">The logic command.</param>
        /// <param name="strReference">The reference text value.</param>
        /// <returns>0 = success. Negative = failure.</returns>
        public override int SetLogicCommandAndReference(int nLogicCommand, string strReference)
        {
            // Write reference, then write command.
            var driveRsp = m_referenceInfo.SynchronousWrite(strReference);
            // Same order as the integer overload: the reference goes first and the command is sent
            // only if it succeeded.
            if (!driveRsp.ResultInfo.IsSuccess)
                return -1;

            // The command should be written *last* in case the command triggers the drive
            // to take the reference in case of a DriveCOMM board installed.
            driveRsp = m_commandInfo.SynchronousWrite(nLogicCommand);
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
            get { return m_devInfo.Owner.Data_GetValue<IDsiControlIoClass>().StatusInfo_Internal.LastRead.Value_Data.Value; }
        }
        #endregion

        #region StatusText
        /// <summary>
        /// Control Acquisition status text (As would be displayed on the drive keypad).
        /// </summary>
        public override string StatusText 
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_devInfo.Owner.Data_GetValue<IDsiControlIoClass>().StatusInfo_Scaled.LastRead.Value_String; }
        }
        #endregion

        #region Feedback
        /// <summary>
        /// Control Acquisition feedback value.
        /// </summary>
        public override int Feedback
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_devInfo.Owner.Data_GetValue<IDsiControlIoClass>().Feedback_Scaled.InternalValue.LastRead.Value_Data.Value; }
        }
        #endregion

        #region FeedbackText
        /// <summary>
        /// Control Acquisition feedback text value (As would be displayed on the drive keypad).
        /// </summary>
        public override string FeedbackText 
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_devInfo.Owner.Data_GetValue<IDsiControlIoClass>().Feedback_Scaled.LastRead.Value_String; }
        }
        #endregion
    }
    #endregion
#endif
}
