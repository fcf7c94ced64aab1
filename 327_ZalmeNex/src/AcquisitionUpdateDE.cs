/*
 * Manages per-device data acquisition on top of ZenmeTro.AcquisitionUpdate. It builds per-port
 * status and control objects, registers with a shared CentralUpdateDE for parameter and status
 * polling, and keeps a drive under control by resending command values on per-port timers.
 * Parameter IDs requested while updates are stopped wait in a pending list, move into the central
 * update on start, and move back out on stop. Timer callbacks run on pool threads, so values and
 * lost-control notices are posted through BeginInvoke on a hidden WinForms control created in the
 * constructor. Each port's control state is guarded by its own lock object, while the parameter
 * lists share the hidden control as their lock.
 */
using System;
using ZenmeTro;
using System.Timers;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
#pragma warning disable 1591
namespace ZalmeNex
{
    /// <summary>
    /// Port-dependent choices are fixed once, in the constructor, from the device's state at that
    /// moment: which ports get status objects, and whether port 0 gets a control object.
    /// </summary>
    public class AcquisitionUpdateDE : ZenmeTro.AcquisitionUpdate
    {
        #region Init...
        /// <param name="deviceAccessDE"></param>
        /// <param name="eh"></param>
        /// <param name="centralUpdate"></param>
        protected internal AcquisitionUpdateDE(DeviceAccessDE deviceAccessDE, ZenmeTro.CommLostEventHandler eh, CentralUpdateDE centralUpdate)
            : base((ZenmeTro.DeviceAccess)deviceAccessDE, eh)
        {
            m_DeviceAccessObj = deviceAccessDE;

            // CreateControl makes the hidden control's handle exist, so that BeginInvoke can post
            // delegates to the thread that created it.
            m_AsyncControl = new System.Windows.Forms.Control();
            m_AsyncControl.CreateControl();

            m_CentralUpdate = centralUpdate;
            // Every later call into the central update passes this instance, and DoDispose
            // disconnects it again.
            m_CentralUpdate.Connect(this);

            // The parameter timer is only wired up here; StartParameterUpdates sets its interval
            // and starts it.
            m_ParameterTimer = new System.Timers.Timer();
            m_ParameterTimer.Elapsed += new ElapsedEventHandler(m_ParameterTimer_Elapsed);

            m_parameters = new ParameterAcquisitionDE(this);

            int[] portsInUse;
            DeviceAccessObj.GetPortsInUse(out portsInUse);
            // Removing the handler before adding it keeps the central update subscribed once, even
            // if this device access already carried the same handler, because delegate removal
            // matches on target and method.
            deviceAccessDE.LinkWrittenEvent -= new EventHandler<LinkChangedEventArgs>(m_CentralUpdate.LinkWasWritten);
            deviceAccessDE.LinkWrittenEvent += new EventHandler<LinkChangedEventArgs>(m_CentralUpdate.LinkWasWritten);

            int i;
            //setup collections and polling timers for all possible ports..
            List<ZenmeTro.StatusAcquisition> listStatus =
                new List<ZenmeTro.StatusAcquisition>(ZenmeTro.DeviceAccess.PortCount);
            List<ZenmeTro.ControlAcquisition> listControl =
                new List<ZenmeTro.ControlAcquisition>(ZenmeTro.DeviceAccess.PortCount);
            // Every port index from 0 to PortCount-1 gets null status and control slots, cleared
            // flags, a timer, a lock object and a false control flag, so the parallel lists and
            // dictionaries can all be indexed by port number.
            for (i = 0; i < ZenmeTro.DeviceAccess.PortCount; i++)
            {
                listStatus.Add(null);
                listControl.Add(null);

                m_bStsFdbk_Started[i] = false;
                m_bStsFdbk_ForUpdates[i] = false;
                m_bStsFdbk_ForControl[i] = false;

                m_bControl_Started[i] = false;
                m_ControlTimers.Add(new System.Timers.Timer());
                m_ControlTimers[i].Elapsed += new ElapsedEventHandler(m_ControlTimers_Elapsed);
                m_ControlTimersUpdateObjs.Add(new object());
                m_ControlTimersDoControl.Add(false);

            }
            //initial the available ports..
            for (i = 0; i < portsInUse.Length; i++)
            {
                // Only ports the device reports as in use get status objects and the rest stay
                // null; a reported port at or above PortCount would throw here.
                listStatus[portsInUse[i]] = new StatusAcquisitionDE(this, portsInUse[i]);
            }
            m_status = new StatusAcquisitionCollectionDE(listStatus);

            //setup the control..
            bool bNoControlPort0 = false;
            bool bReadOnly = DeviceAccessObj.ReadOnlyMode;
            bool bMulitDrive = false;
            DeviceAccessObj.IsMultiDriveMode(out bMulitDrive);

            // A failure while querying the connection type counts as a non-SI connection, which
            // makes reference range checks use integer comparison.
            try
            {
                LibWrap.IsSIConnection(out m_bIsSIConnection);
            }
            catch
            {
                m_bIsSIConnection = false;
            };
            bool bConnected = false;

            DeviceAccessObj.IsDeviceOnline(out bConnected);
            // Port 0 gets no control object when the device is read-only or offline at
            // construction; no other port gets one here, so Control[n] is null for those ports.
            bNoControlPort0 |= bReadOnly || !bConnected;

            if (false == bNoControlPort0)
            {
                listControl[0] = new ControlAcquisitionDE(this, 0);
            }

            m_control = new ControlAcquisitionCollectionDE(listControl);

        }
        ~AcquisitionUpdateDE()
        {
            // The finalizer runs the same cleanup, but without base.Dispose.
            DoDispose();
        }
        public override void Dispose()
        {
            DoDispose();
            base.Dispose();
        }
        /// <summary>
        /// Stops parameter polling, then every port's control timer, then disconnects from the
        /// central update; each step has its own empty catch so a throw in one does not skip the
        /// later ones.
        /// </summary>
        protected void DoDispose()
        {
            try
            {
                StopParameterUpdates();
            }
            catch
            {
            }

            for (int i = 0; i < ZenmeTro.DeviceAccess.PortCount; i++)
            {
                try
                {
                    m_ControlTimers[i].Stop();
                }
                catch
                {
                }
            }
            try
            {
                m_CentralUpdate.Disconnect(this);
            }
            catch
            {
            }
        }
        #endregion

        #region Other Functions..
        /// <summary>
        /// These forwarding methods make the base class's protected event raisers callable from
        /// other types in the assembly.
        /// </summary>
        internal delegate void DoOnStatusFeedbackUpdate_del(ZenmeTro.StatusFeedbackEventArgs e);
        protected internal void OnStatusFeedbackUpdate(ZenmeTro.StatusFeedbackEventArgs e)
        {
            base.OnStatusFeedbackUpdate(e);
        }
        internal delegate void DoOnCommLost_del(ZenmeTro.CommLostEventArgs e);
        protected internal void OnCommLost(ZenmeTro.CommLostEventArgs e)
        {
            base.OnCommLost(e);
        }
        #endregion

        #region Parameter Functions
        /// <summary>
        /// Only the first call after a stop has an effect; while updating, later calls return 0
        /// without changing the rate or priority. A rate below 1 is raised to 1, e.g. 0 becomes 1,
        /// and the same value goes to both the central update and the local timer.
        /// </summary>
        internal int StartParameterUpdates(int UpdateRate, ZenmeTro.UpdatePriority Priority)
        {
            if (false == m_bParametersUpdating)
            {
                lock (m_AsyncControl)
                {
                    m_bParametersUpdateAtRate = (Priority == ZenmeTro.UpdatePriority.UpdateAllAtRate);
                    m_CentralUpdate.SetParameterUpdateInterval(this, Math.Max(1, UpdateRate));

                    // Pending IDs collected while stopped are handed over and the pending list is
                    // emptied, so they are not added twice.
                    m_CentralUpdate.AddParameters(this, m_ToAddToParamUpdate);
                    m_ToAddToParamUpdate.Clear();
                    //Keep my own timer so that certain parameter reads can be cycled so timing remains the same?.?
                    m_ParameterTimer.Interval = Math.Max(1, UpdateRate);
                    m_ParameterTimer.Start();
                    m_bParametersUpdating = true;
                }
            }
            return 0;
        }
        /// <summary>
        /// Reads this instance's current parameter list from the central update and parks it in the
        /// pending list before removing it there, so a later StartParameterUpdates restores the
        /// same set.
        /// </summary>
        internal int StopParameterUpdates()
        {
            if (true == m_bParametersUpdating)
            {
                List<ParameterID> alsParams;
                lock (m_AsyncControl)
                {
                    m_CentralUpdate.GetParameters(this, out alsParams);
                    m_ToAddToParamUpdate.Clear();
                    m_ToAddToParamUpdate.AddRange(alsParams);
                    m_CentralUpdate.RemoveParameters(this, alsParams);

                    m_ParameterTimer.Stop();
                    m_bParametersUpdating = false;
                }
            }
            return 0;
        }
        /// <summary>
        /// While updating, IDs go straight to the central update; otherwise each is queued once, so
        /// adding [A, B] and then [B, C] leaves the pending list as A, B, C.
        /// </summary>
        internal int AddParameterUpdates(List<ParameterID> ParameterIDs)
        {
            lock (m_AsyncControl)
            {
                if (m_bParametersUpdating)
                {
                    m_CentralUpdate.AddParameters(this, ParameterIDs);
                }
                else
                {
                    //Keep a list to add when it starts..
                    foreach (ParameterID ID in ParameterIDs)
                    {
                        if (false == m_ToAddToParamUpdate.Contains(ID))
                            m_ToAddToParamUpdate.Add(ID);
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Removes the IDs from both places: pending entries by walking backwards, so RemoveAt does
        /// not shift unvisited items, then from the central update, whose result code is returned.
        /// </summary>
        internal int RemoveParameterUpdates(List<ParameterID> ParameterIDs)
        {
            lock (m_AsyncControl)
            {
                for (int i = m_ToAddToParamUpdate.Count - 1; i >= 0; i--)
                {
                    if (ParameterIDs.Contains(m_ToAddToParamUpdate[i]))
                        m_ToAddToParamUpdate.RemoveAt(i);
                }
                return m_CentralUpdate.RemoveParameters(this, ParameterIDs);
            }
        }

        /// <summary>
        /// Appends the pending IDs only when the central lookup returns 0, so the caller sees the
        /// same set whether updates are running or stopped.
        /// </summary>
        internal int GetParameterUpdates(out List<ParameterID> ParameterIDs)
        {
            lock (m_AsyncControl)
            {
                int nRes = m_CentralUpdate.GetParameters(this, out ParameterIDs);
                if (0 == nRes)
                {
                    //add the parameters that weren't in the update lists since nothing really changed by calling Add.Remove..
                    ParameterIDs.AddRange(m_ToAddToParamUpdate);
                }
                return nRes;
            }
        }


        private delegate void DoOnParamUpdate_del(ZenmeTro.Parameters_ValIDEventArgs e);
        /// <summary>
        /// Used only by the parameter timer handler, to keep its ticks from overlapping.
        /// </summary>
        protected object m_ParamTimerUpdateObj = new object();

        /// <summary>
        /// Runs on a timer pool thread. TryEnter drops a tick while the previous one still holds
        /// the lock instead of queuing it, and the flag check ignores ticks that fire after a stop.
        /// A non-empty value list is posted to OnParametersUpdate on the hidden control's thread;
        /// BeginInvoke does not wait for it.
        /// </summary>
        private void m_ParameterTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (Monitor.TryEnter(m_ParamTimerUpdateObj))
            {
                try
                {
                    if (!m_bParametersUpdating)
                        return;

                    List<ParameterValue_ID> lValues = m_CentralUpdate.GetLastValues(this);
                    if (lValues.Count > 0)
                    {
                        m_AsyncControl.BeginInvoke(new DoOnParamUpdate_del(OnParametersUpdate),
                            new ZenmeTro.Parameters_ValIDEventArgs(lValues));
                    }
                }
                finally
                {
                    Monitor.Exit(m_ParamTimerUpdateObj);
                }
            }
        }
        #endregion

        #region Control Functions...
        /// <summary>
        /// Status polling is run entirely by the central update, keyed by this instance and the
        /// port.
        /// </summary>
        internal int StartStatusUpdates(int nPortValue)
        {
            
            return m_CentralUpdate.StartStatusUpdates(this, nPortValue);
            
        }

        internal int StopStatusUpdates(int nPortValue)
        {
            
            return m_CentralUpdate.StopStatusUpdates(this, nPortValue);
        }

        internal int GetStatusText(int nPortValue, out string strStatusText)
        {
            return DeviceAccessObj.GetDeviceStatusText(nPortValue, out strStatusText);
        }

        internal int GetDeviceSupportBits(int nPortValue, out ProductOptionSupportBits supportBits)
        {
            return DeviceAccessObj.GetPortDeviceSupportBits(nPortValue, out supportBits);
        }

        /// <summary>
        /// Takes control of a port under that port's lock. The timeout is raised to at least 1000
        /// and passed back through ref. The device gets it integer-divided by 1000, and the resend
        /// timer gets half of it: 2500 sends 2 and resends every 1250 ms. A second call while
        /// already controlling returns 0 and changes nothing.
        /// </summary>
        internal int StartControl(int nPortValue, ref int DriveControlTimeout)
        {
            if (DriveControlTimeout < 1000)
                DriveControlTimeout = 1000;

            object objToLock = m_ControlTimersUpdateObjs[nPortValue];
            Monitor.Enter(objToLock);
            try
            {
                if (m_ControlTimersDoControl[nPortValue])
                {
                    return 0;
                }
                ControlAcquisitionDE controlObj =
                    Control[nPortValue] as ControlAcquisitionDE;

                //write start up..
                if (0 != DeviceAccessObj.SetControlState(DriveControlTimeout / 1000))
                {
                    m_AsyncControl.BeginInvoke(
                        new DoOnLostControl_del(OnLostControl),
                        new ZenmeTro.LostControlEventArgs(nPortValue, My.Resources.ZalmeNexResource.control_write_error));
                    return -1;
                }
                int nLogicCommand, nReference;
                // The values read here are not kept; only the result code decides whether startup
                // continues.
                if (0 != DeviceAccessObj.GetLogicStatusAndFeedBack(out nLogicCommand, out nReference))
                {
                    m_AsyncControl.BeginInvoke(
                        new DoOnLostControl_del(OnLostControl),
                        new ZenmeTro.LostControlEventArgs(nPortValue, My.Resources.ZalmeNexResource.logicStatus_fdbk_read_error));
                    return -1;
                }
                if (0 != DeviceAccessObj.SetLogicCommandAndReference(0, 0))
                {
                    m_AsyncControl.BeginInvoke(
                        new DoOnLostControl_del(OnLostControl),
                        new ZenmeTro.LostControlEventArgs(nPortValue, string.Format(My.Resources.ZalmeNexResource.command_write_error, 0)));
                    return -1;
                }
                //write new setting
                if (0 != DeviceAccessObj.SetLogicCommandAndReference(controlObj.LogicCommand, controlObj.Reference))
                {
                    m_AsyncControl.BeginInvoke(
                        new DoOnLostControl_del(OnLostControl),
                        new ZenmeTro.LostControlEventArgs(nPortValue, string.Format(My.Resources.ZalmeNexResource.command_write_error, nPortValue)));
                    return -1;
                }
                // The resend timer, the flag and the central update's control state are set only
                // after every write has succeeded.
                m_ControlTimers[nPortValue].Interval = (DriveControlTimeout / 2);
                m_ControlTimers[nPortValue].Start();
                m_ControlTimersDoControl[nPortValue] = true;
                m_CentralUpdate.StartControl(this, nPortValue);
                
            }
            finally
            {
                Monitor.Exit(objToLock);
            }

            return 0;
        }

        /// <summary>
        /// Releases control in the reverse order: resend the last values, write zeros, then set
        /// control state 0. A failed write posts OnLostControl and returns -1 with the timer still
        /// running until that posted call stops it.
        /// </summary>
        internal int StopControl(int nPortValue)
        {
            object objToLock = m_ControlTimersUpdateObjs[nPortValue];
            Monitor.Enter(objToLock);
            try
            {
                if (false == m_ControlTimersDoControl[nPortValue])
                {
                    return 0;
                }
                //get last values..
                ControlAcquisitionDE controlObj =
                    Control[nPortValue] as ControlAcquisitionDE;
                //send last..
                if (0 != DeviceAccessObj.SetLogicCommandAndReference(controlObj.LogicCommand, controlObj.Reference))
                {
                    m_AsyncControl.BeginInvoke(
                        new DoOnLostControl_del(OnLostControl),
                        new ZenmeTro.LostControlEventArgs(nPortValue, string.Format(My.Resources.ZalmeNexResource.command_write_error, nPortValue)));
                    return -1;
                }
                //send 0's..
                if (0 != DeviceAccessObj.SetLogicCommandAndReference(0, 0))
                {
                    m_AsyncControl.BeginInvoke(
                        new DoOnLostControl_del(OnLostControl),
                        new ZenmeTro.LostControlEventArgs(nPortValue, string.Format(My.Resources.ZalmeNexResource.command_write_error, 0)));
                    return -1;
                }
                //send 0 for control state..
                if (0 != DeviceAccessObj.SetControlState(0))
                {
                    m_AsyncControl.BeginInvoke(
                        new DoOnLostControl_del(OnLostControl),
                        new ZenmeTro.LostControlEventArgs(nPortValue, string.Format(My.Resources.ZalmeNexResource.command_write_error, 0)));
                    return -1;
                }

                m_ControlTimers[nPortValue].Stop();
                m_ControlTimersDoControl[nPortValue] = false;
                m_CentralUpdate.StopControl(this, nPortValue);
            }
            finally
            {
                Monitor.Exit(objToLock);
            }

            return 0;
        }



        internal delegate void DoOnLostControl_del(ZenmeTro.LostControlEventArgs e);
        /// <summary>
        /// Clears a port's control state, then raises the base event. Errors while clearing, such
        /// as a port number outside the lists, are swallowed so the event is still raised.
        /// </summary>
        protected internal void OnLostControl(ZenmeTro.LostControlEventArgs e)
        {
            try
            {
                object objToLock = m_ControlTimersUpdateObjs[e.PortNumber];
                Monitor.Enter(objToLock);
                try
                {
                    m_ControlTimers[e.PortNumber].Stop();
                    m_ControlTimersDoControl[e.PortNumber] = false;
                    m_CentralUpdate.StopControl(this, e.PortNumber);
                }
                finally
                {
                    Monitor.Exit(objToLock);
                }
            }
            catch
            {
            }
            base.OnLostControl(e);
        }

        #region Float to Integer 

        /// <summary>
        /// Reads an int as a float bit pattern with the top bit as the sign: the sign bit is
        /// cleared, the rest is reinterpreted, and the result is negated. For example, 0x3F800000
        /// gives 1.0 and 0xBF800000 gives -1.0.
        /// </summary>
        public float ConvertIntToFloatBitwise(int i)
        {
            if ((i & 0x80000000) == 0x80000000)
            {
                i = i & 0x7fffffff;
                float f = BitConverter.ToSingle(BitConverter.GetBytes(i), 0);
                return -f;
            }
            else
            {
                return BitConverter.ToSingle(BitConverter.GetBytes(i), 0);
            }
        }

        /// <summary>
        /// Returns the raw IEEE bits of the float, so 1.0f gives 0x3F800000.
        /// </summary>
        public int ConvertFloatToIntBitwise(float f)
        {
            return BitConverter.ToInt32(BitConverter.GetBytes(f), 0);
        }
        #endregion

        /// <summary>
        /// Checks the reference against the port's status limits before taking the lock; an
        /// out-of-range value returns -1 without writing. A value that is in range while the port
        /// is not under control returns 0 and writes nothing.
        /// </summary>
        internal int SetLogicCommandAndReference(int nPortValue, int nLogicCommand, int nReference)
        {
            //check current..
            StatusAcquisitionDE statusObj = (Status[nPortValue] as StatusAcquisitionDE);
            StructReferenceOrFeedBackInfo refrenceAndFdbkInfo =
                statusObj.RefAndFdbkInfo;
            // Changed to handle Real Referenece which can be negative..
            if (m_bIsSIConnection)
            {
                // On an SI connection, value and limits are compared as float bit patterns: limits
                // holding -10.0 and 10.0 accept the bits of 5.5 but reject those of 12.0.
                if (ConvertIntToFloatBitwise(nReference) < ConvertIntToFloatBitwise(refrenceAndFdbkInfo.nRefMinValue) ||
                    ConvertIntToFloatBitwise(nReference) > ConvertIntToFloatBitwise(refrenceAndFdbkInfo.nRefMaxValue))
                {
                    return -1;
                }
            }
            else if (nReference < refrenceAndFdbkInfo.nRefMinValue ||
                nReference > refrenceAndFdbkInfo.nRefMaxValue)
            {
                return -1;
            }
            object objToLock = m_ControlTimersUpdateObjs[nPortValue];
            Monitor.Enter(objToLock);
            try
            {
                if (false == m_ControlTimersDoControl[nPortValue])
                {
                    return 0;
                }

                if (0 != DeviceAccessObj.SetLogicCommandAndReference(nLogicCommand, nReference))
                {
                    // Clearing the flag at once makes resend ticks stop before the posted
                    // OnLostControl runs.
                    m_ControlTimersDoControl[nPortValue] = false;
                    m_AsyncControl.BeginInvoke(
                        new DoOnLostControl_del(OnLostControl),
                        new ZenmeTro.LostControlEventArgs(nPortValue, string.Format(My.Resources.ZalmeNexResource.command_write_error, nPortValue)));
                    return -1;
                }

            }
            finally
            {
                Monitor.Exit(objToLock);
            }
            return 0;
        }

        /// <summary>
        /// Maps the firing timer back to its port by list position. TryEnter skips a tick while a
        /// start, a stop or a command write holds that port's lock, and the flag check ignores
        /// ticks after control ends. Each tick rewrites the control object's current command and
        /// reference; a failure clears the flag and posts OnLostControl.
        /// </summary>
        private void m_ControlTimers_Elapsed(object sender, ElapsedEventArgs e)
        {
            int i = m_ControlTimers.IndexOf(sender as System.Timers.Timer);
            if (i < 0)
                return;
            //make it thread safe
            if (Monitor.TryEnter(m_ControlTimersUpdateObjs[i]))
            {
                try
                {
                    if (false == m_ControlTimersDoControl[i])
                    {
                        return;
                    }
                    //get last values..
                    ControlAcquisitionDE controlObj =
                        Control[i] as ControlAcquisitionDE;
                    //send last..
                    if (0 != DeviceAccessObj.SetLogicCommandAndReference(controlObj.LogicCommand, controlObj.Reference))
                    {
                        m_ControlTimersDoControl[i] = false;
                        m_AsyncControl.BeginInvoke(
                            new DoOnLostControl_del(OnLostControl),
                            new ZenmeTro.LostControlEventArgs(i, string.Format(My.Resources.ZalmeNexResource.command_write_error, i)));
                    }

                }
                finally
                {
                    Monitor.Exit(m_ControlTimersUpdateObjs[i]);
                }
            }
        }
        #endregion

        #region Other Variables..

        /// <summary>
        /// The parameter object and both collections are built in the constructor and never
        /// replaced.
        /// </summary>
        public override ZenmeTro.IParametersAcquisition Parameters
        {
            get { return m_parameters; }
        }
        public override ZenmeTro.StatusAcquisitionCollection Status
        {
            get { return m_status; }
        }
        public override ZenmeTro.ControlAcquisitionCollection Control
        {
            get { return m_control; }
        }

        /// <summary>
        /// Per-port flags, set to false for every port in the constructor.
        /// </summary>
        Dictionary<int, bool> m_bStsFdbk_Started = new Dictionary<int,bool>(); 
        Dictionary<int, bool> m_bStsFdbk_ForUpdates = new Dictionary<int, bool>();
        Dictionary<int, bool> m_bStsFdbk_ForControl = new Dictionary<int, bool>();
        Dictionary<int, bool> m_StsFdbk_NeedsUpdated = new Dictionary<int, bool>();

        Dictionary<int, bool> m_bControl_Started = new Dictionary<int, bool>();

        /// <summary>
        /// Parallel per-port lists, each PortCount long and indexed by port number: the resend
        /// timer, its lock object, and whether the port is under control.
        /// </summary>
        List<System.Timers.Timer> m_ControlTimers = new List<System.Timers.Timer>();
        List<object> m_ControlTimersUpdateObjs = new List<object>();
        List<bool> m_ControlTimersDoControl = new List<bool>();

        protected internal DeviceAccessDE DeviceAccessObj
        {
            get
            {
                return m_DeviceAccessObj;
            }
        }

        private DeviceAccessDE m_DeviceAccessObj;
        private bool m_bParametersUpdating;
        /// <summary>
        /// Set by StartParameterUpdates; true only for UpdateAllAtRate.
        /// </summary>
        protected internal bool m_bParametersUpdateAtRate = false;
        private System.Timers.Timer m_ParameterTimer;

        private ParameterAcquisitionDE m_parameters; //parameter object..
        private StatusAcquisitionCollectionDE m_status;
        private ControlAcquisitionCollectionDE m_control;
        private bool m_bIsSIConnection;
        /// <summary>
        /// Posts timer results to its own thread through BeginInvoke, and also serves as the lock
        /// for the parameter lists.
        /// </summary>
        protected System.Windows.Forms.Control m_AsyncControl;

        /// <summary>
        /// IDs that take effect at the next StartParameterUpdates; empty while updates run.
        /// </summary>
        List<ParameterID> m_ToAddToParamUpdate = new List<ParameterID>();
        private CentralUpdateDE m_CentralUpdate;

        #endregion
    }
}
