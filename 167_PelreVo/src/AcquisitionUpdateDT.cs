using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using System.Timers;

using ZenmeTro;
using COMWrapperDT;

namespace PelreVo
{
    /// <summary>
    /// This derived class handles all the asynchronous responses. They come from a worker thread communicating through a COM object, and notification and retrieval of information is accomplished through a call back. The actions here take the asynchronous events and turn them into the notifications that the user of the DeviceAccess class expects on the main DotNET thread.
    /// </summary>
    internal partial class AcquisitionUpdateDT : AcquisitionUpdate
    {
        #region Data
        /// <summary>
        /// The callback object that the asynch response comes in on
        /// </summary>
        protected ClientDataCallBack m_ClientDataCallBack = null;
        /// <summary>
        /// the last error text
        /// </summary>
        protected string m_strLastError;
        /// <summary>
        /// The device access object for this instance
        /// </summary>
        internal protected DeviceAccessDT DeviceAccessObj
        {
            get { return m_DeviceAccessObj; }
        }
        /// <summary>
        /// The communication thread
        /// </summary>
        protected Thread m_Thread = null;
        /// <summary>
        /// The control that all the commuincation must take place on, the main thread.
        /// </summary>
        protected Control m_AsyncControl;
        /// <summary>
        /// whether the call back interface is connected
        /// </summary>
        private bool m_bConnected;
        /// <summary>
        /// whether parameter updates have been started
        /// </summary>
        private bool m_bParametersUpdating;
        /// <summary>
        /// The device access object for this instance
        /// </summary>
        private DeviceAccessDT m_DeviceAccessObj;
        /// <summary>
        /// For each port, whether communication is lost
        /// </summary>
        private List<bool> m_PortLostComm;
        /// <summary>
        /// To signal the thread that is needs to exit
        /// </summary>
        protected bool m_bContinueThread = true;
        /// <summary>
        /// The list of parameters currently being updated.
        /// </summary>
        protected List<ParameterID> m_UpdatingParameters = new List<ParameterID>();
        /// <summary>
        /// The DotNET event to indicate that there is a pending status update
        /// </summary>
        protected ManualResetEvent m_UpdateStatus = new ManualResetEvent(false);
        /// <summary>
        /// The DotNET event to indicate that there is a pending parameter update
        /// </summary>
        protected ManualResetEvent m_UpdateParams = new ManualResetEvent(false);
        /// <summary>
        /// This class gather an array of pending parameter updates
        /// </summary>
        private UpdatingParams m_NeedHaveParams = new UpdatingParams();
        /// <summary>
        /// This is the accumulated parameter updates
        /// </summary>
        private Dictionary<ParameterID, ParameterValue_ID> m_ParameterUpdates = new Dictionary<ParameterID, ParameterValue_ID>();
        /// <summary>
        /// This timer it used to even out the parameter updates so they do not show as much as burst
        /// </summary>
        private System.Timers.Timer m_ParameterUpdateTimer = new System.Timers.Timer();
        /// <summary>
        /// For each port, hashtable if we have received back from the driver start feedback updates
        /// </summary>
        private Hashtable m_bStsFdbk_Started = new Hashtable();
        /// <summary>
        /// For each port, hashtable if our main api has started feedback updates
        /// </summary>
        private Hashtable m_bStsFdbk_ForUpdates = new Hashtable();
        /// <summary>
        /// For each port, hashtable if our main api has started feedback updates for the application because it started control
        /// </summary>
        private Hashtable m_bStsFdbk_ForControl = new Hashtable();
        /// <summary>
        /// For each port, has table whether there is new  status available to retrieve
        /// </summary>
        private Hashtable m_StsFdbk_NeedsUpdated = new Hashtable();
        /// <summary>
        /// For each port, has table whether we have Control started
        /// </summary>
        private Hashtable m_bControl_Started = new Hashtable();
        /// <summary>
        /// reference to the parameter accessor object
        /// </summary>
        private ParameterAcquisitionDT m_parameters = null;
        /// <summary>
        /// reference to the status accessor object
        /// </summary>
        private StatusAcquisitionCollectionDT m_status = null;
        /// <summary>
        /// reference to the control accessor object
        /// </summary>
        private ControlAcquisitionCollectionDT m_control = null;
        /// <summary>
        /// to indicate when the timer has been enabled, because if the timer does not elapses with something in the queue, we need to do a check anyway. The timer callback gets called at arbitrary intervals after enabled.
        /// </summary>
        private bool m_bParameterUpdateTimerRequested = false;
        #endregion Data
        #region Client interface support
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="DeviceAccessObject"></param>
        /// <param name="clientDataCallBack"></param>
        /// <param name="eh"></param>
        protected internal AcquisitionUpdateDT(DeviceAccessDT DeviceAccessObject, ClientDataCallBack clientDataCallBack, CommLostEventHandler eh)
            : base(DeviceAccessObject, eh)
        {
            // Make sure this is created before the thread mght use it
            m_AsyncControl = new Control();
            // The handle is created here so BeginInvoke works from the callback and worker
            // threads. Every posted notification runs on the thread that constructed this object.
            m_AsyncControl.CreateControl();

            m_DeviceAccessObj = DeviceAccessObject;
            m_parameters = new ParameterAcquisitionDT(this);

            int[] PortsInUse;
            DeviceAccessObj.GetPortsInUse(out PortsInUse);
            // need a slot for whole drive object
            m_PortLostComm = new List<bool>(DeviceAccess.PortCount);

            int i;
            List<ZenmeTro.StatusAcquisition> Statues = new List<ZenmeTro.StatusAcquisition>(DeviceAccess.PortCount);
            List<ZenmeTro.ControlAcquisition> Controls = new List<ZenmeTro.ControlAcquisition>(DeviceAccess.PortCount);
            for (i = 0; i < DeviceAccess.PortCount; i++)
            {
                Statues.Add(null);
                Controls.Add(null);
                // index for each port pot for the port by the port number
                m_bStsFdbk_Started[i] = false;
                m_bStsFdbk_ForUpdates[i] = false;
                m_bStsFdbk_ForControl[i] = false;
                m_PortLostComm.Add(false);
                m_bControl_Started[i] = false;
            }
            // Status objects exist only for ports the device reports in use. The other slots stay
            // null.
            for (i = 0; i < PortsInUse.Length; i++)
            {
                Statues[PortsInUse[i]] = new StatusAcquisitionDT(this, PortsInUse[i]);
            }
            m_status = new StatusAcquisitionCollectionDT(Statues);

            bool bMultiDrive = false;
            bool bReadOnlyMode = DeviceAccessObj.ReadOnlyMode;
            DeviceAccessObj.IsMultiDriveMode(out bMultiDrive);

            bool bOnLine = false;
            DeviceAccessObj.IsDeviceOnline(out bOnLine);

            // Offline is treated like read-only, so no control object is created.
            bReadOnlyMode |= !bOnLine;
            if (!bReadOnlyMode)
            {
                // Only port 0 can ever have a control object.
                Controls[0] = new ControlAcquisitionDT(this, 0);
            }

            m_control = new ControlAcquisitionCollectionDT(Controls);

            // The timer is one-shot, and each arm comes from the worker thread or the flush.
            m_ParameterUpdateTimer.AutoReset = false;
            m_ParameterUpdateTimer.Interval = 490.0;
            m_ParameterUpdateTimer.Elapsed += new ElapsedEventHandler(m_ParameterUpdateTimer_Elapsed);

            m_ClientDataCallBack = clientDataCallBack;
            // The handlers are attached before the thread starts and before Connect, so no
            // callback can arrive unhandled.
            m_ClientDataCallBack.ParameterUpdate = new Parameters_ValIDEventHandler(m_ClientDataCallBack_ParameterUpdate);
            m_ClientDataCallBack.StatusUpdate_Partial = new StatusFeedbackEventHandler(m_ClientDataCallBack_StatusUpdate_Partial);
            m_ClientDataCallBack.LostControlUpdate = new EventHandler(m_ClientDataCallBack_LostControl);
            m_ClientDataCallBack.LinkUpdate = new EventHandler<LinkEventArgs>(m_ClientDataCallBack_LinkUpdate);
            m_Thread = new Thread(new ThreadStart(UpdateThread));
            m_Thread.Name = "DT_AsyncUpdate";
            m_Thread.IsBackground = true;
            m_Thread.Start();
            // Connect runs last, after every table it reads has been filled.
            Connect();
        }
        /// <summary>
        /// a status update happened on the call back thread, trigger this to handle on our worker thread
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">the data</param>
        private void m_ClientDataCallBack_StatusUpdate_Partial(object sender, StatusFeedbackEventArgs e)
        {
            lock (m_AsyncControl)
            {
                m_StsFdbk_NeedsUpdated[e.PortNumber] = e;
                m_UpdateStatus.Set();
            }
        }
        /// <summary>
        /// a control loss event happened on the call back thread, trigger this to handle on our worker thread
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the event info</param>
        private void m_ClientDataCallBack_LostControl(object sender, EventArgs e)
        {
            Trace.WriteLine(DateTime.Now.ToString("HH:mm:ss.ffff", DateTimeFormatInfo.InvariantInfo) + "Error - AcquisitionUpdateDT::m_ClientDataCallBack_LostControl");
            // The control-loss notice is posted only if port 0 control is started, and the check
            // happens on the callback thread. The handler runs later on the UI thread.
            if (((bool)m_bControl_Started[0]) == true)
            {
                m_AsyncControl.BeginInvoke(new DoOnLostControl_del(this.OnLostControl), new object[] { new ZenmeTro.LostControlEventArgs(0, PelreVo.My.Resources.PelreVoResource.ControlLost)});
            }
        }
        /// <summary>
        /// the main thread of this thread
        /// </summary>
        private void UpdateThread()
        {
            // Index 0 is status and index 1 is parameters. WaitAny returns the lowest signalled
            // index, so a pending status update is always handled before pending parameters.
            ManualResetEvent[] WaitEvents = new ManualResetEvent[] { m_UpdateStatus, m_UpdateParams };
            // The first wait happens before the loop test. Clearing m_bContinueThread therefore
            // only takes effect once one of the two events is signalled, which is why Dispose sets
            // m_UpdateStatus after clearing it.
            int EventSignaled = WaitHandle.WaitAny(WaitEvents);
            while (m_bContinueThread)
            {
                if (EventSignaled == 0)
                {
                    if (m_StsFdbk_NeedsUpdated.Count > 0)
                    {
                        StatusFeedbackEventArgs[] FdbkEvents;
                        string StatusText;
                        int nInsertionPoint = 0;

                        lock (m_AsyncControl)
                        {
                            FdbkEvents = new StatusFeedbackEventArgs[m_StsFdbk_NeedsUpdated.Count];
                            foreach (DictionaryEntry dictionaryEntry in m_StsFdbk_NeedsUpdated)
                            {
                                // The status word is read as lost communication when the
                                // 0x00010000 bit is set. This result drives both the status text
                                // lookup and the lost/restored notification below.
                                bool bFlt =  ((dictionaryEntry.Value as StatusFeedbackEventArgs).DriveLogicStatus & 0x00010000) == 0x00010000;
                                if (!bFlt)
                                {
                                    StatusText = "";
                                }
                                else
                                {
                                    // Status text is fetched only while the bit is set. Otherwise
                                    // it stays empty, and the empty text is what gets passed on.
                                    DeviceAccessObj.GetCachingStatusText((int)dictionaryEntry.Key, out StatusText);
                                }
                                // A lost or restored notice is raised only when the per-port state
                                // flips. Repeated updates with the same bit state raise nothing,
                                // so each loss is reported once and each recovery once.
                                if (bFlt != m_PortLostComm[(int)dictionaryEntry.Key])
                                {
                                    m_PortLostComm[(int)dictionaryEntry.Key] = bFlt;
                                    // communications lost
                                    m_AsyncControl.BeginInvoke(new DoOnCommLost_del(this.OnCommLost), new object[] { new ZenmeTro.CommLostEventArgs((int)dictionaryEntry.Key, bFlt ? ZenmeTro.CommLostTypes.CommLost : ZenmeTro.CommLostTypes.CommRegained) });
                                }
                                // The args are rebuilt rather than reused so the looked-up text
                                // travels with the update. A null text becomes an empty string,
                                // and any other text is trimmed.
                                FdbkEvents[nInsertionPoint] = new StatusFeedbackEventArgs((int)dictionaryEntry.Key, (dictionaryEntry.Value as StatusFeedbackEventArgs).DriveLogicStatus, StatusText == null ? "" : StatusText.Trim(), (dictionaryEntry.Value as StatusFeedbackEventArgs).DriveFeedback, (dictionaryEntry.Value as StatusFeedbackEventArgs).DriveFeedbackText);
                                nInsertionPoint++;
                            }
                            // The pending table is cleared while the lock is still held. An update
                            // that arrives after this point sets the event again and is picked up
                            // on the next pass rather than being lost.
                            m_StsFdbk_NeedsUpdated.Clear();
                            for (int i = 0; i < nInsertionPoint; i++)
                            {
                                // Status is forwarded to the UI thread only if some caller asked
                                // for it on this port, either for updates or for control. The
                                // control object below is refreshed either way.
                                if (((bool)m_bStsFdbk_ForUpdates[FdbkEvents[i].PortNumber]) || ((bool)m_bStsFdbk_ForControl[FdbkEvents[i].PortNumber]))
                                {
                                    // Pass the update on the probe objects
                                    m_AsyncControl.BeginInvoke(new DoOnStatusFeedbackUpdate_del(this.OnStatusFeedbackUpdate), new object[] { FdbkEvents[i] });
                                }
                                // Pass the updated values through to the control acquisition object
                                try
                                {
                                    // The control slot is null for every port except 0, and port
                                    // 0's slot is also null in read-only or offline mode. The
                                    // catch keeps a port number outside the collection from
                                    // stopping the loop.
                                    ControlAcquisitionDT controlObj = ((ControlAcquisitionDT)Control[FdbkEvents[i].PortNumber]);
                                    if (controlObj != null)
                                    {
                                        controlObj.m_Feedback = FdbkEvents[i].DriveFeedback;
                                        controlObj.m_strFeedback = FdbkEvents[i].DriveFeedbackText;
                                        controlObj.m_Status = FdbkEvents[i].DriveLogicStatus;
                                        controlObj.m_strStatus = FdbkEvents[i].DriveLogicStatusText;
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    // The reset comes after the work, so a Set made during processing is cleared
                    // here. Its data is already in the table, though, and the next callback will
                    // set the event again.
                    m_UpdateStatus.Reset();
                }
                else if (EventSignaled == 1)
                {
                    // The parameter event is reset before the lock is taken. Any Set made while
                    // this pass runs therefore survives and causes another pass.
                    m_UpdateParams.Reset();
                    lock (m_ParameterUpdates)
                    {
                        // if the requested parameters have written everything or the timer has expired, then flush the updates
                        if (m_NeedHaveParams.HaveAll)
                        {
                            // flush
                            DoParameterUpdate();
                        }
                        else if(m_ParameterUpdateTimer.Enabled == false)
                        {
                            // This flag must be set before the timer is enabled. The Elapsed
                            // handler ignores ticks unless the flag is set, which filters out a
                            // tick from an earlier arm that was already flushed.
                            m_bParameterUpdateTimerRequested = true;
                            m_ParameterUpdateTimer.Enabled = true;
                        }
                    }
                }
                EventSignaled = WaitHandle.WaitAny(WaitEvents);
            }
        }
        /// <summary>
        /// Parameter Update timer has expired
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the event args</param>
        void m_ParameterUpdateTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // the timer serves as the directive to flush all the pending parameters
            if (m_bParameterUpdateTimerRequested)
            {
                // This runs on a thread-pool thread, not the UI thread. DoParameterUpdate takes
                // the same lock as the callback and the worker thread, and it posts its results
                // through BeginInvoke.
                DoParameterUpdate();
            }
        }
        /// <summary>
        /// main thread driven time to flush the parameters to the app
        /// </summary>
        private void DoParameterUpdate()
        {
            lock (m_ParameterUpdates)
            {
                // If nothing has accumulated, the timer is only switched off. The requested flag
                // stays set, so a later tick would flush whatever has arrived by then.
                if (m_ParameterUpdates.Count == 0)
                {
                    // This is the case when it flushes when the parameter update timer is stopped.
                    m_ParameterUpdateTimer.Enabled = false;
                    return;
                }
                // The values are copied out and the dictionary is cleared under the same lock.
                // Each value is then delivered exactly once, and updates that arrive later start a
                // new batch.
                ParameterValue_ID[] Params = new ParameterValue_ID[m_ParameterUpdates.Count];
                m_ParameterUpdates.Values.CopyTo(Params, 0);
                Parameters_ValIDEventArgs e = new Parameters_ValIDEventArgs(new List<ParameterValue_ID>(Params));
                m_AsyncControl.BeginInvoke(new DoOnParamUpdate_del(this.OnParametersUpdate), new object[] { e });
                m_ParameterUpdates.Clear();
                // The have-marks are cleared so HaveAll starts counting again for the next batch.
                // The need list itself is unchanged.
                m_NeedHaveParams.ClearHave();
                m_ParameterUpdateTimer.Enabled = false;
                m_bParameterUpdateTimerRequested = false;
            }
        }
        /// <summary>
        /// a Parameter Update is coming in from the call back thread, save these paramneters for the GUI main thread to flush
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the data</param>
        private void m_ClientDataCallBack_ParameterUpdate(object sender, Parameters_ValIDEventArgs e)
        {
            List<ParameterID> ParamsNeedLink = null;
            // save during the time there is less real time updates than the rate of updates.
            lock (m_ParameterUpdates)
            {
                foreach (ParameterValue_ID p in e.ParameterInfo)
                {
                    // A known parameter keeps the link it already has, because the value callback
                    // carries no link. Only a parameter that reports for the first time has its
                    // link read, which is done on the UI thread.
                    if (m_ParameterUpdates.ContainsKey(p.ParameterID))
                    {
                        m_ParameterUpdates[p.ParameterID] = new ParameterValue_ID(p.ParameterID, p.EngineeringValue, p.InternalValue, m_ParameterUpdates[p.ParameterID].ParameterLink);
                        m_NeedHaveParams.SetHave(p.ParameterID, true);
                    }
                    else
                    {
                        m_ParameterUpdates.Add(p.ParameterID, p);
                        // The list is created lazily so a batch that brings no new parameters
                        // skips the BeginInvoke and signals the worker directly.
                        if (ParamsNeedLink == null) ParamsNeedLink = new List<ParameterID>();
                        ParamsNeedLink.Add(p.ParameterID);
                    }
                }
            }
            if (ParamsNeedLink != null)
            {
                // Need to send a new thread message because we can not drive a notification on the main thread from the COM callback thread
                this.m_AsyncControl.BeginInvoke(new del_ReadLink_ValueSet(this.ReadLink_ValueSet), new object[] { ParamsNeedLink });
            }
            else
            {
                m_UpdateParams.Set();
            }
        }
        /// <summary>
        /// delegate for updating information to the user without blocking the main thread
        /// </summary>
        /// <param name="parameters">the parameters this applies to</param>
        protected delegate void del_ReadLink_ValueSet(List<ParameterID> parameters);
        /// <summary>
        /// delegate for updating information to the user without blocking the main thread
        /// </summary>
        /// <param name="parameter"></param>
        protected delegate void del_ReadValues_LinkClear(ParameterID parameter);
        /// <summary>
        /// read a batch of parameters that came in on the same update. This is done in a async manner because of the excessive amount of blocking through EES.
        /// </summary>
        /// <param name="parameters">the set of parameters</param>
        protected void ReadLink_ValueSet(List<ParameterID> parameters)
        {
            // m_UpdateParams is signalled only if at least one link read succeeded. If every read
            // fails, the entries stay in the dictionary until another update signals the worker.
            bool bRan = false;
            lock (m_ParameterUpdates)
            {
                foreach( ParameterID p in parameters )
                {
                    // look for it again because the call back thread for more complete parameter information may have updated already
                    if (m_ParameterUpdates.ContainsKey(p))
                    {
                        ParameterValue_ID value = m_ParameterUpdates[p];
                        int nLinkValue;
                        // A nonzero return means the link read failed. The entry then keeps its old
                        // link and is not marked as received.
                        if (m_DeviceAccessObj.GetParameterLinkValue(p, out nLinkValue) == 0)
                        {
                            // The link is stored as a ParameterID with the same port and type. The
                            // link value takes the place of the parameter number.
                            value = new ParameterValue_ID(p, value.EngineeringValue, value.InternalValue, new ParameterID(p.Port, nLinkValue, p.Type));
                            m_ParameterUpdates[p] = value;
                            m_NeedHaveParams.SetHave(p, true);
                            bRan = true;
                        }
                    }
                }
            }
            if (bRan)
            {
                m_UpdateParams.Set();
            }
        }
        /// <summary>
        /// a link's Parameter Link valus has come in, this needs to be saved updated and generated to meet the necesary requests
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the information</param>
        private void m_ClientDataCallBack_LinkUpdate(object sender, LinkEventArgs e)
        {
            lock (m_ParameterUpdates)
            {
                if (m_ParameterUpdates.ContainsKey(e.Parameter))
                {
                    ParameterValue_ID p = m_ParameterUpdates[e.Parameter];
                    p = new ParameterValue_ID(e.Parameter, p.EngineeringValue, p.InternalValue, new ParameterID(e.Parameter.Port, e.LinkValue, e.Parameter.Type));
                    m_ParameterUpdates[e.Parameter] = p;
                    // A zero link while the update priority is PriorityNone is handled here
                    // because no value update will follow on its own. The parameter is marked as
                    // received and flushed now, so the link change still reaches the application.
                    if ((e.LinkValue == 0) && (this.m_ClientDataCallBack.UpdatePriority == UpdatePriority.UpdateOnChange))
                    {
                        m_NeedHaveParams.SetHave(e.Parameter, true);
                        m_UpdateParams.Set();
                    }
                }
                else
                {
                    // A link can arrive before any value for the parameter. The entry is then
                    // created with a null engineering value and an internal value of 0 until a
                    // value read fills it in.
                    ParameterValue_ID p = new ParameterValue_ID(e.Parameter, null, 0, new ParameterID(e.Parameter.Port, e.LinkValue, e.Parameter.Type));
                    m_ParameterUpdates.Add(e.Parameter, p);
                    if ((e.LinkValue == 0) && (this.m_ClientDataCallBack.UpdatePriority == UpdatePriority.UpdateOnChange))
                    {
                        // Need to send a new thread message because we can not drive a notification on the main thread from the COM callback thread
                        this.m_AsyncControl.BeginInvoke(new del_ReadValues_LinkClear(this.ReadValues_LinkClear), new object[] { e.Parameter });
                    }
                }
            }
        }
        /// <summary>
        /// go to EES to get the engineer and parameter values updated because this is a new link with update priority of none which means informative event will not be coming.
        /// </summary>
        /// <param name="parameter"></param>
        protected void ReadValues_LinkClear(ParameterID parameter)
        {
            if (m_ParameterUpdates.ContainsKey(parameter))
            {
                ParameterValue_ID value = m_ParameterUpdates[parameter];
                string strTmp;
                int nTmp;
                // Both the read and the conversion must return 0. If either fails, the placeholder
                // entry stays unmarked and is not signalled.
                if (m_DeviceAccessObj.GetParameterValue(parameter, out nTmp) == 0 && m_DeviceAccessObj.ConvertParameterInternalValueToEngineer(parameter, nTmp, out strTmp) == 0)
                {
                    value = new ParameterValue_ID(value.ParameterID, strTmp, nTmp, value.ParameterLink);
                    m_ParameterUpdates[parameter] = value;
                    m_NeedHaveParams.SetHave(parameter, true);
                    m_UpdateParams.Set();
                }
            }
        }
        /// <summary>
        /// connect to the call back interface
        /// </summary>
        protected void Connect()
        {
            lock (m_AsyncControl)
            {
                // Connecting twice would start the callback a second time. Every start path calls
                // this, so it must stay idempotent under the lock.
                if (m_bConnected)
                {
                    return;
                }
                m_ClientDataCallBack.ConnectToCallBack_StartDA();
                // Port 0 status feedback is started as part of connecting. The per-port start and
                // stop code deliberately never touches port 0.
                SetStatusFdbkUpdates_0(true);
                m_bConnected = true;
            }
        }
        /// <summary>
        /// disconnect the communication, cease all activities
        /// </summary>
        protected void Disconnect()
        {
            lock (m_AsyncControl)
            {
                // ignore anything, cleaning up
                try
                {
                    // The keys are copied first because StopControl may change the table while it
                    // is being walked. Each try/catch is separate, so one failed step does not
                    // stop the rest of the teardown.
                    foreach (int i in new ArrayList(m_bStsFdbk_ForControl.Keys))
                    {
                        if ((bool)m_bStsFdbk_ForControl[i] == true)
                            StopControl(i);
                    }
                }
                catch { }
                try
                {
                    foreach (int i in new ArrayList(m_bStsFdbk_ForUpdates.Keys))
                    {
                        if ((bool)m_bStsFdbk_ForUpdates[i] == true)
                            StopStatusFeedbackUpdates(i);
                    }
                }
                catch { }
                try
                {
                    StopParameterUpdates();
                }
                catch { }
                try
                {
                    // Port 0 feedback is stopped only after the per-port work is done. The
                    // callback is disconnected last because every earlier step still uses it.
                    SetStatusFdbkUpdates_0(false);
                }
                catch { }
                try
                {
                    if (m_bConnected && (m_ClientDataCallBack != null))
                    {
                        m_ClientDataCallBack.DisconnectCallBack_StopDA();
                        m_bConnected = false;
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// general "destructor" code
        /// </summary>
        protected void DoDispose()
        {
            // Disconnect runs before the callback is released, because it still calls through
            // m_ClientDataCallBack.
            Disconnect();
            lock (m_AsyncControl)
            {
                // release the comm link if one was established through ClientDataCallBack
                if (m_ClientDataCallBack != null)
                {
                    m_ClientDataCallBack.Dispose();
                    m_ClientDataCallBack = null;
                }
            }
        }
        /// <summary>
        /// the interface level destructor
        /// </summary>
        public override void Dispose()
        {
            // Do general release
            DoDispose();

            lock (m_AsyncControl)
            {
                try
                {
                    // Shut down the thread
                    if ((m_Thread != null) && (m_Thread.ThreadState != System.Threading.ThreadState.Unstarted))
                    {
                        m_bContinueThread = false;
                        m_UpdateStatus.Set();
                        // The join waits up to one second before the thread is aborted, so Dispose
                        // never blocks longer than about that.
                        if (!m_Thread.Join(1000))
                        {
                            m_Thread.Abort();
                        }
                    }
                    m_Thread = null;
                }
                catch
                {
                }
            }
            base.Dispose();
        }
        /// <summary>
        /// a rare case for implementing a destructor in DotNET
        /// </summary>
        ~AcquisitionUpdateDT()
        {
            // Repeat general release
            DoDispose();

            // Finalizers run on the finalizer thread, so here the worker is only signalled to
            // exit. It is not joined or aborted.
            lock (m_AsyncControl)
            {
                try
                {
                    // Shut down the thread
                    if ((m_Thread != null) && (m_Thread.ThreadState != System.Threading.ThreadState.Unstarted))
                    {
                        m_bContinueThread = false;
                        m_UpdateStatus.Set();
                    }
                    m_Thread = null;
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// start parameter updates
        /// </summary>
        /// <param name="UpdateRate">the rate in milliseconds for the drive to send updates</param>
        /// <param name="Priority">the priortiy which the drive should follow</param>
        /// <returns>success or error codes</returns>
        internal int StartParameterUpdates(int UpdateRate, UpdatePriority Priority)
        {
            // An update rate of 500 is moved to 499 before it is used for both the timer and the
            // driver.
            if (UpdateRate == 500)
            {
                // EES would skip 500 because it is used as an error on previous versions
                UpdateRate = 499;
            }

            lock (m_AsyncControl)
            {
                bool bOnLine = false;
                DeviceAccessObj.IsDeviceOnline(out bOnLine);
                // A second start while updates are running returns success and leaves the existing
                // rate and priority as they are.
                if (m_bParametersUpdating)
                {
                    // And we are already, fine
                    return 0;
                }

                // This must be done because the call back will be driven with this set even though it's off line, so we can't allowit.
                if (!bOnLine && (Priority == UpdatePriority.UpdateAllAtRate))
                {
                    Priority = UpdatePriority.UpdateOnChange;
                }

                if (m_ClientDataCallBack != null)
                {
                    try
                    {
                        // This is moved to here because both this function and the contructor need it and then there is no way other than here to create it.
                        Connect();

                        // This sets the interval for both the timer and the driver
                        m_ParameterUpdateTimer.Interval = Math.Max(UpdateRate, 1);
                        // The driver rate and the timer interval are both kept at 1 or more.
                        m_ClientDataCallBack.UpdateRate = Math.Max(UpdateRate, 1);
                        m_ClientDataCallBack.UpdatePriority = Priority;

                        int nReturn = 0;

                        if (bOnLine)
                        {
                            // Results from the callback are combined with bitwise OR. Any nonzero
                            // result makes the total nonzero, but which call failed is not kept.
                            nReturn |= m_ClientDataCallBack.AddUpdate(m_UpdatingParameters);
                        }

                        nReturn |= m_ClientDataCallBack.StartUnsolicitedParamUpdate();

                        // The flag is set only after both calls, so an exception leaves the object
                        // in the not-updating state with -2 returned.
                        m_bParametersUpdating = true;

                        if (!bOnLine)
                        {
                            // Offline, no updates will arrive, so current values are read once on
                            // the UI thread for every registered parameter.
                            m_AsyncControl.BeginInvoke(new del_InitialOfflineRead(this.InitialOfflineRead), new object[] { m_UpdatingParameters });
                        }

                        return nReturn;
                    }
                    catch (Exception e)
                    {
                        m_strLastError = e.Message;
                        m_strLastError += Environment.NewLine + string.Format(PelreVo.My.Resources.PelreVoResource.in_function, "AcquisitionUpdateDT::StartParameterUpdates()");
                        return -2;
                    }
                }
                else
                {
                    return -1;
                }
            }
        }
        /// <summary>
        /// This function exists because, as the rest, the asynchronous COM driven and mainly blocking messages need to run in another thread and in this case can also be requested from the main thread.
        /// </summary>
        /// <param name="parameters"></param>
        private void InitialOfflineRead(List<ParameterID> parameters)
        {
            int nTmp;
            int nLink;
            string strTmp;
            ParameterValue_ID value;
            foreach(ParameterID p in parameters)
            {
                // Value, engineering conversion and link must all succeed before the entry is
                // stored. A parameter whose read fails is simply left out of this batch.
                if (m_DeviceAccessObj.GetParameterValue(p, out nTmp) == 0 && m_DeviceAccessObj.ConvertParameterInternalValueToEngineer(p, nTmp, out strTmp) == 0 && m_DeviceAccessObj.GetParameterLinkValue(p, out nLink) == 0)
                {
                    value = new ParameterValue_ID(p, strTmp, nTmp, new ParameterID(p.Port, nLink, p.Type));
                    if (m_ParameterUpdates.ContainsKey(p))
                    {
                        m_ParameterUpdates[p] = value;
                    }
                    else
                    {
                        m_ParameterUpdates.Add(p, value);
                    }
                    m_NeedHaveParams.SetHave(p, true);
                }
            }
            // The worker is signalled even if nothing was read. The worker then flushes or arms
            // the timer, and an empty flush only stops the timer.
            m_UpdateParams.Set();
        }
        /// <summary>
        /// stop parameter updates
        /// </summary>
        /// <returns>success or error codes</returns>
        internal int StopParameterUpdates()
        {
            lock (m_AsyncControl)
            {
                bool bOnLine = false;
                DeviceAccessObj.IsDeviceOnline(out bOnLine);

                if (!m_bParametersUpdating)
                {
                    return 0;
                }

                if (m_ClientDataCallBack != null)
                {
                    try
                    {
                        // The flag is cleared before the callback calls. An exception therefore
                        // still leaves updates marked as stopped.
                        m_bParametersUpdating = false;

                        int nReturn = 0;
                        // Remove parameters, priority and Start the event going.

                        if (bOnLine)
                        {
                            // Parameters are deregistered from the driver only while online,
                            // matching start, which registers them only online. The list itself is
                            // kept so a restart re-registers the same set.
                            m_ClientDataCallBack.RemoveUpdate(m_UpdatingParameters);
                        }
                        nReturn |= m_ClientDataCallBack.StopUnsolicitedParamUpdate();

                        return nReturn;
                    }
                    catch (System.Exception e)
                    {
                        m_strLastError = e.Message;
                        m_strLastError += System.Environment.NewLine + string.Format(PelreVo.My.Resources.PelreVoResource.in_function, "AcquisitionUpdateDT::StopParameterUpdates()");
                        return -2;
                    }

                }
                else
                {
                    return -1;
                }
            }
        }
        /// <summary>
        /// add a set of parameters into the updating
        /// </summary>
        /// <param name="Parameters">the array of parameters to add</param>
        /// <returns>success or error codes</returns>
        internal int AddUpdate(List<ParameterID> Parameters)
        {
            lock (m_AsyncControl)
            {
                bool bOnLine = false;
                DeviceAccessObj.IsDeviceOnline(out bOnLine);

                if (m_ClientDataCallBack != null)
                {
                    try
                    {
                        // We can not assume that all parameters are new
                        List<ParameterID> RealParameters = new List<ParameterID>(Parameters.ToArray());

                        // Filter the parameters being passed in through the need/have class
                        for (int i = RealParameters.Count - 1; i >= 0; i--)
                        {
                            // Parameters already updating are dropped from what is sent and from
                            // the need list, so a duplicate does not make HaveAll wait on the same
                            // parameter twice.
                            if (m_UpdatingParameters.Contains(RealParameters[i]))
                            {
                                RealParameters.RemoveAt(i);
                            }
                            else
                            {
                                m_UpdatingParameters.Add(RealParameters[i]);
                                m_NeedHaveParams.AddNeed(RealParameters[i]);
                            }
                        }

                        int nReturn = 0;
                        // Only send these parmaeters if parameter updates have already been started
                        if (m_bParametersUpdating)
                        {
                            if (bOnLine)
                            {

                                nReturn = m_ClientDataCallBack.AddUpdate(RealParameters);
                            }

                            if (!bOnLine)
                            {
                                m_AsyncControl.BeginInvoke(new del_InitialOfflineRead(this.InitialOfflineRead), new object[] { RealParameters });
                            }
                        }

                        return nReturn;
                    }
                    catch (System.Exception e)
                    {
                        m_strLastError = e.Message;
                        m_strLastError += System.Environment.NewLine + string.Format(PelreVo.My.Resources.PelreVoResource.in_function, "AcquisitionUpdateDT::AddUpdate()");
                        return -2;
                    }

                }
                else
                {
                    return -1;
                }
            }

        }
        /// <summary>
        /// remove a set of parameters from updates
        /// </summary>
        /// <param name="Parameters">the array of parameters to remove</param>
        /// <returns>success or error codes</returns>
        internal int RemoveUpdate(List<ParameterID> Parameters)
        {
            lock (m_AsyncControl)
            {
                bool bOnLine = false;
                DeviceAccessObj.IsDeviceOnline(out bOnLine);
                if (m_ClientDataCallBack != null)
                {
                    try
                    {
                        // We can not assume they are all old
                        List<ParameterID> RealParameters = new List<ParameterID>(Parameters);

                        int nReturn = 0;
                        // Filter the parameters being removed through the need/have class
                        for (int i = RealParameters.Count - 1; i >= 0; i--)
                        {
                            // Remove returns false for a parameter that was never added. Such
                            // entries are dropped, so only real removals reach the driver and the
                            // need list.
                            if (!m_UpdatingParameters.Remove(RealParameters[i]))
                            {
                                RealParameters.RemoveAt(i);
                            }
                            else
                            {
                                m_NeedHaveParams.RemoveNeed(RealParameters[i]);
                            }
                        }

                        if (m_bParametersUpdating && bOnLine)
                        {
                            nReturn = m_ClientDataCallBack.RemoveUpdate(RealParameters);
                        }
                        return nReturn;
                    }
                    catch (System.Exception e)
                    {
                        m_strLastError = e.Message;
                        m_strLastError += System.Environment.NewLine + string.Format(PelreVo.My.Resources.PelreVoResource.in_function, "AcquisitionUpdateDT::RemoveUpdate()");
                        return -2;
                    }

                }
                else
                {
                    return -1;
                }
            }

        }
        /// <summary>
        /// return the list of updating parameters
        /// </summary>
        /// <param name="Parameters">the array of updating parameters</param>
        /// <returns>success or error codes</returns>
        internal int GetUpdate( out List<ParameterID> Parameters )
        {
            lock (m_AsyncControl)
            {
                Parameters = null;
                if (m_ClientDataCallBack != null)
                {
                    try
                    {
                        // A copy is returned so callers cannot change the internal list outside
                        // the lock.
                        Parameters = new List<ParameterID>(m_UpdatingParameters.ToArray());
                        return 0;
                    }
                    catch (System.Exception e)
                    {
                        m_strLastError = e.Message;
                        m_strLastError += System.Environment.NewLine + string.Format(PelreVo.My.Resources.PelreVoResource.in_function, "AcquisitionUpdateDT::GetUpdate()");
                        return -2;
                    }

                }
                else
                {
                    return -1;
                }
            }
        }
        #endregion Client interface support
        #region Status and Feedback support
        /// <summary>
        /// this function exists because, as the rest, the asynchronous COM driven and mainly blocking messages need to run in another thread that f=on can also be requested from the main thread.
        /// </summary>
        /// <param name="bStart">on or off</param>
        /// <returns>success or error codes</returns>
        private int SetStatusFdbkUpdates_0(bool bStart)
        {
            System.Diagnostics.Trace.WriteLine(System.DateTime.Now.ToString("HH:mm:ss.ffff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "AcquisitionUpdateDT.cs::SetStatusFdbkUpdates_0(, bStart =" + bStart.ToString());
            lock (m_AsyncControl)
            {
                bool bOnLine = false;
                DeviceAccessObj.IsDeviceOnline(out bOnLine);
                // While offline, port 0 feedback is not started and 0 is returned. The started
                // flag then stays false, so a later connect still cannot start it because Connect
                // returns early.
                if (!bOnLine)
                {
                    return 0;
                }
                int nReturn = 0;
                if( bStart)
                {
                    if (((bool)m_bStsFdbk_Started[0]) == false)
                    {
                        nReturn = m_ClientDataCallBack.StartStatusFeedbackUpdates(0);
                        // The started flag follows only a successful driver call, so a failed
                        // start is retried the next time.
                        if (nReturn == 0)
                        {
                            m_bStsFdbk_Started[0] = true;
                        }
                    }
                }
                else
                {
                    if (((bool)m_bStsFdbk_Started[0]) == true)
                    {
                        nReturn = m_ClientDataCallBack.StopStatusFeedbackUpdates(0);
                        if (nReturn == 0)
                        {
                            m_bStsFdbk_Started[0] = false;
                        }
                    }
                }
                return nReturn;
            }
        }
        /// <summary>
        /// update the status feedback state for requests for updates or control
        /// </summary>
        /// <param name="nPortNumber">the port being updated</param>
        /// <param name="bStart">whether the state of the request is on or off</param>
        /// <param name="bForUpdates">to indicate whether the request is for updates or control</param>
        /// <returns></returns>
        private int SetStatusFdbkUpdates(int nPortNumber, bool bStart, bool bForUpdates)
        {
            Trace.WriteLine(System.DateTime.Now.ToString("HH:mm:ss.ffff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "AcquisitionUpdateDT.cs::SetStatusFdbkUpdates(nPortNumber = " + nPortNumber + ", bStart =" + bStart + ", bForUpdates = " + bForUpdates + ")");
            lock (m_AsyncControl)
            {
                int nReturn = 0;
                if (bStart)
                {
                    // Port 0 is skipped here because it is started on connect and stays on until
                    // disconnect.
                    if (((bool)m_bStsFdbk_Started[nPortNumber]) == false && nPortNumber != 0)
                    {
                        // 0 port was on by default when connecting
                        nReturn = m_ClientDataCallBack.StartStatusFeedbackUpdates(nPortNumber);
                        if (nReturn == 0)
                        {
                            m_bStsFdbk_Started[nPortNumber] = true;
                        }
                    }
                    // The driver stream is shared by two users, updates and control. Each user has
                    // its own flag, and the stream stops only when both are off.
                    if (bForUpdates)
                    {
                        m_bStsFdbk_ForUpdates[nPortNumber] = true;
                    }
                    else
                    {
                        m_bStsFdbk_ForControl[nPortNumber] = true;
                    }
                }
                else
                {
                    if (bForUpdates)
                    {
                        m_bStsFdbk_ForUpdates[nPortNumber] = false;
                    }
                    else
                    {
                        m_bStsFdbk_ForControl[nPortNumber] = false;
                    }
                    // The stream is stopped only when both users have let go and the driver
                    // reported it started. A failed stop leaves the started flag true so it can be
                    // retried.
                    if ((((bool)m_bStsFdbk_Started[nPortNumber]) == true) &&
                        (((bool)m_bStsFdbk_ForUpdates[nPortNumber]) == false) &&
                        (((bool)m_bStsFdbk_ForControl[nPortNumber]) == false)
                        && nPortNumber != 0 )
                    {
                        // 0 port stays on by default when connecting
                        nReturn = m_ClientDataCallBack.StopStatusFeedbackUpdates(nPortNumber);
                        if (nReturn == 0)
                        {
                            m_bStsFdbk_Started[nPortNumber] = false;
                        }
                    }

                }
                return nReturn;
             }
        }
        /// <summary>
        /// start feedback for aquisition of status
        /// </summary>
        /// <param name="nPortNumber">the port number to get info for</param>
        /// <returns>success or error codes</returns>
        internal int StartStatusFeedbackUpdates(int nPortNumber)
        {
            Trace.WriteLine(System.DateTime.Now.ToString("HH:mm:ss.ffff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "AcquisitionUpdateDT.cs::StartStatusFeedbackUpdates(, nPortNumber =" + nPortNumber);
            lock (m_AsyncControl)
            {
                bool bOnLine = false;
                DeviceAccessObj.IsDeviceOnline(out bOnLine);
                if (!bOnLine)
                {
                    return 0;
                }
                if (m_ClientDataCallBack != null)
                {
                    try
                    {
                        // This is moved to here because both this function and the contructor need it and then there is no way other than here to create it.
                        Connect();

                        int nReturn = 0;

                        nReturn = SetStatusFdbkUpdates(nPortNumber, true, true);

                        return nReturn;
                    }
                    catch (System.Exception e)
                    {
                        m_strLastError = e.Message;
                        m_strLastError += System.Environment.NewLine + string.Format(PelreVo.My.Resources.PelreVoResource.in_function, "AcquisitionUpdateDT::StartStatusFeedbackUpdates()");
                        return -2;
                    }

                }
                else
                {
                    return -1;
                }
             }
        }
        /// <summary>
        /// stop status feedback
        /// </summary>
        /// <param name="nPortNumber">the port to stop updates for</param>
        /// <returns>success or error codes</returns>
        protected internal int StopStatusFeedbackUpdates(int nPortNumber)
        {
            lock (m_AsyncControl)
            {
                bool bOnLine = false;
                DeviceAccessObj.IsDeviceOnline(out bOnLine);
                if (!bOnLine)
                {
                    return 0;
                }
                if (m_ClientDataCallBack != null)
                {
                    try
                    {
                        int nReturn = 0;

                        nReturn = SetStatusFdbkUpdates(nPortNumber, false, true);

                        // All pending status is dropped, for every port, not only nPortNumber.
                        m_StsFdbk_NeedsUpdated.Clear();

                        return nReturn;
                    }
                    catch (System.Exception e)
                    {
                        m_strLastError = e.Message;
                        m_strLastError += System.Environment.NewLine + string.Format(PelreVo.My.Resources.PelreVoResource.in_function, "AcquisitionUpdateDT::StartStatusFeedbackUpdates()");
                        return -2;
                    }

                }
                else
                {
                    return -1;
                }
             }
        }
        #endregion Status and Feedback support
        #region Control support
        /// <summary>
        /// Start control on a port
        /// </summary>
        /// <param name="nPortNumber">the port on which to start control on</param>
        /// <param name="DriveControlTimeout">the time-out of the control operation</param>
        /// <returns>success or error codes</returns>
        protected internal int StartControl(int nPortNumber, ref int DriveControlTimeout)
        {
            lock (m_AsyncControl)
            {
                Trace.WriteLine(System.DateTime.Now.ToString("HH:mm:ss.ffff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "AcquisitionUpdateDT.cs::StartControl(, nPortNumber =" + nPortNumber + ", DriveControlTimeout =" + DriveControlTimeout);
                bool bOnLine = false;
                DeviceAccessObj.IsDeviceOnline(out bOnLine);
                if (!bOnLine)
                {
                    return 0;
                }
                // Control that is already started returns success without contacting the driver
                // again.
                if ((bool)m_bControl_Started[nPortNumber] == true)
                {
                    return 0;
                }
                if (m_ClientDataCallBack != null)
                {
                    try
                    {
                        // This is moved to here because both this function and the contructor need it and then there is no way other than here to create it.
                        Connect();

                        int nReturn = 0;

                        // Feedback is turned on before control starts so the control object begins
                        // receiving status at once. If this step fails, control is not attempted.
                        nReturn = SetStatusFdbkUpdates(nPortNumber, true, false);

                        if (nReturn != 0)
                        {
                            return nReturn;
                        }

                        nReturn = m_ClientDataCallBack.StartControl(ref DriveControlTimeout);
                        if (nReturn == 0)
                        {
                            m_bControl_Started[nPortNumber] = true;
                            Trace.WriteLine(System.DateTime.Now.ToString("HH:mm:ss.ffff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "AcquisitionUpdateDT::StartControl m_bControl_Started[" + nPortNumber + "] == true");
                        }
                        else
                        {
                            // Possible at this point report control did not start for any reason
                            Trace.WriteLine(System.DateTime.Now.ToString("HH:mm:ss.ffff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "ERROR AcquisitionUpdateDT::StartControl m_bControl_Started[" + nPortNumber + "] FAILED");
                            return nReturn;
                        }

                        // To make this intended behavior real, set these values on the return
                        ((ControlAcquisitionDT)Control[nPortNumber]).m_Command = 0;
                        ((ControlAcquisitionDT)Control[nPortNumber]).m_Reference = 0;
                        nReturn = SetLogicCommandAndReference(nPortNumber, Control[nPortNumber].LogicCommand, Control[nPortNumber].Reference);
                        return nReturn;
                    }
                    catch (System.Exception e)
                    {
                        m_strLastError = e.Message;
                        m_strLastError += System.Environment.NewLine + string.Format(PelreVo.My.Resources.PelreVoResource.in_function, "AcquisitionUpdateDT::StartControl()");
                        return -2;
                    }

                }
                else
                {
                    return -1;
                }
            }
        }
        /// <summary>
        /// stop control
        /// </summary>
        /// <param name="nPortNumber">the port number to stop on</param>
        /// <returns>success or error codes</returns>
        protected internal int StopControl(int nPortNumber)
        {
            lock (m_AsyncControl)
            {
                bool bOnLine = false;
                DeviceAccessObj.IsDeviceOnline(out bOnLine);
                if (!bOnLine)
                {
                    return 0;
                }
                if ((bool)m_bControl_Started[nPortNumber] == false)
                {
                    Trace.WriteLine(System.DateTime.Now.ToString("HH:mm:ss.ffff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "AcquisitionUpdateDT::StopControl already stopped");
                    return 0;
                }
                Trace.WriteLine(System.DateTime.Now.ToString("HH:mm:ss.ffff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "AcquisitionUpdateDT::StopControl 1");
                // The command and reference are set to zero while control is still marked started.
                // After the flag is cleared below, SetLogicCommandAndReference would return
                // without sending.
                SetLogicCommandAndReference(nPortNumber, 0, 0);

                if (m_ClientDataCallBack != null)
                {
                    try
                    {
                        int nReturn = 0;
                        // If stopping feedback fails, control is left started and the error is
                        // returned.
                        nReturn = SetStatusFdbkUpdates(nPortNumber, false, false);
                        if (nReturn != 0)
                        {
                            return nReturn;
                        }

                        nReturn = m_ClientDataCallBack.StopControl();
                        if (nReturn == 0)
                        {
                            m_bControl_Started[nPortNumber] = false;
                        }
                        return nReturn;
                    }
                    catch (System.Exception e)
                    {
                        m_strLastError = e.Message;
                        m_strLastError += System.Environment.NewLine + string.Format(PelreVo.My.Resources.PelreVoResource.in_function, "AcquisitionUpdateDT::StopControl()");
                        return -2;
                    }

                }
                else
                {
                    Trace.WriteLine(System.DateTime.Now.ToString("HH:mm:ss.ffff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "ERROR AcquisitionUpdateDT::StopControl m_ClientDataCallBack == null");
                    return -1;
                }
             }
        }
        /// <summary>
        /// set the logic command and reference info while control is started
        /// </summary>
        /// <param name="nPortNumber">the port the commands are for</param>
        /// <param name="nLogicCommandValue">the logic command</param>
        /// <param name="nReferenceValue">the reference value</param>
        /// <returns>success or error codes</returns>
        internal int SetLogicCommandAndReference(int nPortNumber, int nLogicCommandValue, int nReferenceValue)
        {
            Trace.WriteLine(System.DateTime.Now.ToString("HH:mm:ss.ffff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "AcquisitionUpdateDT.cs::SetLogicCommandAndReference(nPortNumber = " + nPortNumber + ", nLogicCommandValue =" + nLogicCommandValue + ", nReferenceValue = " + nReferenceValue + ")");
            lock (m_AsyncControl)
            {
                bool bOnLine = false;
                DeviceAccessObj.IsDeviceOnline(out bOnLine);
                if (!bOnLine)
                {
                    return 0;
                }
                // Calls made without control started return 0 and send nothing, so callers cannot
                // tell this case from success.
                if ((bool)m_bControl_Started[nPortNumber] == false)
                {
                    Trace.WriteLine(System.DateTime.Now.ToString("HH:mm:ss.ffff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + "ERROR AcquisitionUpdateDT::SetLogicCommandAndReference called w/o m_bControl_Started[]==true");
                    return 0;
                }

                if (m_ClientDataCallBack != null)
                {
                    try
                    {
                        int nReturn = m_ClientDataCallBack.SetLogicCommandAndReference(nLogicCommandValue, nReferenceValue);
                        if (nReturn != 0)
                        {
                            // Lost control because some error at the time of the call
                            OnLostControl(new ZenmeTro.LostControlEventArgs(nPortNumber, string.Format(PelreVo.My.Resources.PelreVoResource.NoSetCmdRef, nLogicCommandValue, nReferenceValue)));
                        }
                        return nReturn;
                    }
                    catch (System.Exception e)
                    {
                        m_strLastError = e.Message;
                        m_strLastError += System.Environment.NewLine + string.Format(PelreVo.My.Resources.PelreVoResource.in_function, "AcquisitionUpdateDT::SetLogicCommandAndReference()");
                        // Lost control because of exception
                        OnLostControl(new ZenmeTro.LostControlEventArgs(nPortNumber, string.Format(PelreVo.My.Resources.PelreVoResource.NoSetCmdRef, nLogicCommandValue, nReferenceValue)));
                        return -2;
                    }

                }
                else
                {
                    return -1;
                }
             }
        }
        #endregion Control support
        /// <summary>
        /// get up to date drive status text
        /// </summary>
        /// <param name="nPortNumber">the port number to get info for</param>
        /// <param name="strStatusText">the returned status text</param>
        /// <returns></returns>
        internal int GetStatusText(int nPortNumber, out string strStatusText)
        {
            return DeviceAccessObj.GetDeviceStatusText(nPortNumber, out strStatusText);
        }
        /// <summary>
        /// lost control tell the drive about it and send out event up the object stack
        /// </summary>
        /// <param name="e">the specifi client data info</param>
        protected override void OnLostControl(ZenmeTro.LostControlEventArgs e)
        {
            // The guard prevents reentry. StopControl calls SetLogicCommandAndReference, which can
            // call OnLostControl again if that send fails.
            if (bInLostControl) return;
            bInLostControl = true;
            try
            {
                // Control is stopped first so the drive is told before listeners hear about the
                // loss.
                StopControl(e.PortNumber);
                base.OnLostControl(e);
            }
            finally
            {
                bInLostControl = false;
            }
        }
        private bool bInLostControl = false;
        #region ProtectedDelegate
        /// <summary>
        /// response to a comm lost event
        /// </summary>
        /// <param name="e">the argument to send on this event</param>
        private delegate void DoOnCommLost_del(CommLostEventArgs e);
        /// <summary>
        /// response to a control lost event
        /// </summary>
        /// <param name="e">the argument to send on this event</param>
        private delegate void DoOnLostControl_del(LostControlEventArgs e);
        /// <summary>
        /// response to a parameter update event
        /// </summary>
        /// <param name="e">the argument to send on this event</param>
        private delegate void DoOnParamUpdate_del(Parameters_ValIDEventArgs e);
        /// <summary>
        /// response to a feedback update event
        /// </summary>
        /// <param name="e">the argument to send on this event</param>
        private delegate void DoOnStatusFeedbackUpdate_del(StatusFeedbackEventArgs e);
        /// <summary>
        /// this function exists because, as the rest, the asynchronous COM driven and mainly blocking messages need to run in another thread.
        /// </summary>
        /// <param name="parameters">the parameters</param>
        private delegate void del_InitialOfflineRead(List<ParameterID> parameters);
        #endregion ProtectedDelegate
        #region Accessors
        public override IParametersAcquisition Parameters
        {
            get { return m_parameters; }
        }
        public override StatusAcquisitionCollection Status
        {
            get { return m_status; }
        }
        public override ControlAcquisitionCollection Control
        {
            get { return m_control; }
        }
        /// <summary>
        /// the last error text from the acquisition object
        /// </summary>
        public string LastError
        {
            get { return m_strLastError; }
        }
        #endregion Accessors
    }
}
