/*
 * Polls device ports and parameters on behalf of any number of subscribers. A 500 ms timer walks
 * each subscriber's per-port flags and reads a port's status at most once per 250 ms into a shared
 * per-port cache. It then posts comm-lost and status events through BeginInvoke on a hidden
 * control. A separate thread reads scheduled parameters into a shared last-value table, and
 * GetLastValues compares that table against what each subscriber was last given. A subscriber must
 * be registered with Connect before the start, stop, AddParameters and RemoveParameters calls,
 * since those index its per-port flags directly.
 */
namespace ZalmeNex {
    using System;
    using System.Timers;
    using System.Collections;
    using System.Collections.Generic;
    using System.Threading;
    using System.Windows.Forms;
    using ZenmeTro;

    /// <summary>
    /// Update central class
    /// </summary>
    public class CentralUpdateDE: IDisposable {
        /// <summary>
        /// Async control for the timer
        /// </summary>
        protected System.Windows.Forms.Control m_AsyncControl;

        /// <summary>
        /// The device access
        /// </summary>
        private DeviceAccessDE m_DeviceAccessObj;

        /// <summary>
        /// Is SI connection
        /// </summary>
        private bool m_bIsSIConnection;

        /// <summary>
        /// Status update timer
        /// </summary>
        private System.Timers.Timer m_StatusTimer;

        /// <summary>
        /// Parameter update thread
        /// </summary>
        private System.Threading.Thread m_UpdateParameterThread;

        /// <summary>
        /// The device access
        /// </summary>
        protected DeviceAccessDE DeviceAccessObj { get { return m_DeviceAccessObj; } }

        /// <summary>
        /// Last status of every port
        /// </summary>
        private volatile List<PortStatus> m_StatusLastUpdate = new List<PortStatus>();

        /// <summary>
        /// Status update states of every acquisition update
        /// </summary>
        private volatile Dictionary<AcquisitionUpdateDE, List<LockableStatus>> m_AllStatus = new Dictionary<AcquisitionUpdateDE, List<LockableStatus>>();

        /// <summary>
        /// Guard against concurrent status timer runs
        /// </summary>
        private object m_StatusTimerUpdateObj = new object();

        /// <summary>
        /// Scheduled parameter reading times
        /// </summary>
        private volatile SortedList<DateTime, List<ParamID_Interval>> m_ParamUpdateTimes = new SortedList<DateTime, List<ParamID_Interval>>();

        /// <summary>
        /// Last read value of every parameter
        /// </summary>
        private volatile Dictionary<ParameterID, DateTime_ValID> m_ParamLastUpdate = new Dictionary<ParameterID, DateTime_ValID>();

        /// <summary>
        /// Values last delivered to every acquisition update
        /// </summary>
        private volatile Dictionary<AcquisitionUpdateDE, Dictionary<ParameterID, DateTime_ValID>> m_ParamPrevUpdate = new Dictionary<AcquisitionUpdateDE, Dictionary<ParameterID, DateTime_ValID>>();

        /// <summary>
        /// Parameters of every acquisition update
        /// </summary>
        private volatile Dictionary<AcquisitionUpdateDE, Dictionary<ParameterID, ParamID_Interval>> m_AllParameters = new Dictionary<AcquisitionUpdateDE, Dictionary<ParameterID, ParamID_Interval>>();

        /// <summary>
        /// Parameter update interval of every acquisition update
        /// </summary>
        private volatile Dictionary<AcquisitionUpdateDE, int> m_ParameterUpdateIntervals = new Dictionary<AcquisitionUpdateDE, int>();

        /// <summary>
        /// Flag to keep the parameter thread running
        /// </summary>
        private volatile bool m_bContinueParameterThread = true;

        /// <summary>
        /// Wakes up the parameter thread
        /// </summary>
        private System.Threading.AutoResetEvent m_ParametersResetEvent = new System.Threading.AutoResetEvent(false);

#region Constructor
        /// <summary>
        /// Internal constructor
        /// </summary>
        internal CentralUpdateDE(DeviceAccessDE deviceAccess) {
            // Get the device Access handle
            m_DeviceAccessObj = deviceAccess;

            // Initialize status update
            try {
                // Queried once. If the native call throws, the connection is treated as not SI.
                // The flag only feeds the feedback-to-text conversion in the status timer.
                LibWrap.IsSIConnection(out m_bIsSIConnection);
            } catch {
                m_bIsSIConnection = false;
            }

            // Creating the handle here binds the control to the constructing thread. Every
            // BeginInvoke in the timer therefore runs subscriber callbacks on this thread, which
            // must pump messages for them to run.
            m_AsyncControl = new System.Windows.Forms.Control();
            m_AsyncControl.CreateControl();
            // m_AsyncControl also serves as the lock for the timer and thread fields.
            // AddParameters and DoDispose take the same lock, so the thread cannot be started once
            // DoDispose has cleared the field.
            lock (m_AsyncControl) {
                // System.Timers raises Elapsed on pool threads every 500 ms. A tick that overlaps
                // a running one is dropped by the TryEnter in m_StatusTimer_Elapsed.
                m_StatusTimer = new System.Timers.Timer(500);
                m_StatusTimer.Elapsed += new System.Timers.ElapsedEventHandler(m_StatusTimer_Elapsed);
                m_StatusTimer.Start();

                // The thread is created but not started. The first AddParameters call starts it,
                // so no parameter thread runs until a parameter is added.
                m_UpdateParameterThread = new System.Threading.Thread(new System.Threading.ThreadStart(UpdateParametersThread));
                m_UpdateParameterThread.Name = "Parameter Update";
            }

            // Adds one shared PortStatus per device port, indexed by port number. These entries
            // are never replaced, so each instance can serve as that port's lock.
            lock (m_StatusLastUpdate) {
                for (int i = 0; i < DeviceAccess.PortCount; i++) {
                    m_StatusLastUpdate.Add(new PortStatus());
                }
            }


        }
#endregion

#region Internal methods (called by AcquisitionUpdate)
        /// <summary>
        /// Registers a subscriber with one flag set per port. A second call for the same subscriber
        /// changes nothing, so its existing flags survive.
        /// </summary>
        internal void Connect(AcquisitionUpdateDE acqUpdateDE) {
            lock (m_AllStatus) {
                if (!m_AllStatus.ContainsKey(acqUpdateDE)) {
                    List<LockableStatus> lstStats = new List<LockableStatus>(DeviceAccess.PortCount);
                    for (int i = 0; i < DeviceAccess.PortCount; i++) {
                       lstStats.Add(new LockableStatus());
                    }

                    // Only port 0 starts active. CommLostMonitor keeps it non-Stopped, so the
                    // timer checks it for lost communication even when no status is requested.
                    // Started makes the first tick report a port that is already down. Every other
                    // port stays Stopped until a start call or AddParameters sets a flag on it.
                    lstStats[0].UpdateReason = StatusUpdateReasonState.Started | StatusUpdateReasonState.CommLostMonitor;

                    m_AllStatus.Add(acqUpdateDE, lstStats);
                }
            }
        }

        /// <summary>
        /// Removes the subscriber first, then marks its port flags Stopped outside the dictionary
        /// lock. A timer tick that already snapshotted this list then skips the ports it has not
        /// yet reached.
        /// </summary>
        internal void Disconnect(AcquisitionUpdateDE acqUpdateDE) {
            List<LockableStatus> lstStats = null;

            lock (m_AllStatus) {
                if (m_AllStatus.ContainsKey(acqUpdateDE)) {
                    lstStats = m_AllStatus[acqUpdateDE];
                    m_AllStatus.Remove(acqUpdateDE);
                }
            }

            if (lstStats != null) {
                foreach (LockableStatus stat in lstStats) {
                    lock (stat) {
                        stat.UpdateReason = StatusUpdateReasonState.Stopped;
                    }
                }
            }
        }


        /// <summary>
        /// Status timer is elapsed.
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void m_StatusTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e) {
           // TryEnter rather than lock: if the previous tick is still running, this tick returns
           // at once instead of queuing behind it on another pool thread.
           if (Monitor.TryEnter(m_StatusTimerUpdateObj)) {
               try {
                    // Copying subscribers and their flag lists under the lock lets the slow device
                    // reads below run without holding m_AllStatus. Connect and the start and stop
                    // calls are therefore not blocked by port I/O.
                    List<AcquisitionUpdateDE> lstUpdates = new List<AcquisitionUpdateDE>();
                    List<List<LockableStatus>> lstStates = new List<List<LockableStatus>>();

                    lock (m_AllStatus) {                    
                        //get all acquisition updates and their states.
                        foreach (AcquisitionUpdateDE update in m_AllStatus.Keys) {
                            lstUpdates.Add(update);
                            lstStates.Add(m_AllStatus[update]);
                        }
                    }

                    // Marks ports already handled in this tick. A port whose several subscribers
                    // only need the comm check is then read once per tick rather than once per
                    // subscriber.
                    bool[] portVisited = new bool[m_StatusLastUpdate.Count];

                    for (int i = 0; i < lstUpdates.Count; i++) {
                        List<LockableStatus> lstState = lstStates[i];

                        for (int p = 0; p < lstState.Count; p++) {
                            StatusAcquisitionDE statAcqObj = null;
                            ControlAcquisitionDE contAcqObj = null;
                            // Either lookup may throw, or may return another type. In both cases
                            // the object stays null, and its part of the work, the logic status
                            // read or the control copy, is skipped for this port.
                            try {
                                if (lstUpdates[i].Status != null) {
                                    statAcqObj = lstUpdates[i].Status[p] as StatusAcquisitionDE;
                                }

                                if (lstUpdates[i].Control != null) {
                                    contAcqObj = lstUpdates[i].Control[p] as ControlAcquisitionDE;
                                }
                            } catch {

                            }
                            // The subscriber's flag for the port stays locked for the whole visit.
                            // A concurrent start or stop call therefore takes effect before or
                            // after this visit, never midway through it.
                            lock (lstState[p]) {
                                //Check if update is required on this port.
                                if (lstState[p].UpdateReason == StatusUpdateReasonState.Stopped)
                                {
                                    continue;
                                }
                                // Only the first subscriber in the snapshot that reaches a port
                                // visits it when it has no status or control request. That is what
                                // keeps the comm-lost check running on ports nobody is reading
                                // status from.
                                if ((lstState[p].UpdateReason & (StatusUpdateReasonState.StatusUpdates | StatusUpdateReasonState.ControlUpdates)) == 0 && portVisited[p]) {
                                    continue;
                                }
                                portVisited[p] = true;

                                // Lock order here is subscriber flag, then shared port cache. The
                                // parameter thread takes the port cache and then
                                // m_ParamLastUpdate.
                                PortStatus portStatus = m_StatusLastUpdate[p];
                                lock (portStatus) {
                                    int newStatus;
                                    int newFeedback;
                                    string strHelp;
                                    string strFeedback;

                                    // The shared cache is refreshed at most once per 250 ms. With
                                    // the 500 ms timer, the first subscriber in a tick normally
                                    // finds it stale and reads the device, while later subscribers
                                    // in the same tick take the else branch and reuse it. The
                                    // initial LastUpdate, five seconds in the past, makes the very
                                    // first visit read.
                                    if (portStatus.LastUpdate.AddMilliseconds(250) < DateTime.UtcNow) {
                                        DateTime curtime = DateTime.UtcNow;

                                        // Cleared before each attempt, so a port that answers
                                        // again is seen as regained in this tick.
                                        portStatus.NotCommunicating = false;

                                        newStatus = 0;
                                        newFeedback = 0;

                                        // This text query doubles as the comm check: any non-zero
                                        // error marks the port down. Stamping LastUpdate then
                                        // makes other subscribers this tick reuse the cache
                                        // instead of querying a dead port again.
                                        int error = DeviceAccessObj.GetDeviceStatusText(p, out strHelp);
                                        if (error != 0) {
                                            portStatus.NotCommunicating = true;
                                            portStatus.LastUpdate = curtime;
                                            // The continue leaves both locks and moves to the next
                                            // port. No event args or control copy are produced for
                                            // this visit.
                                            continue;
                                        }

                                        // A subscriber may have reached this point only
                                        // for the comm check. In that case LastUpdate is left
                                        // alone, so a later subscriber in the same tick that wants
                                        // status still does the full read.
                                        if ((lstState[p].UpdateReason & (StatusUpdateReasonState.StatusUpdates | StatusUpdateReasonState.ControlUpdates)) == 0) {
                                            continue;
                                        }


                                        // Start reading the status
                                        portStatus.LastUpdate = curtime;

                                        // A subscriber without a status object, or with a
                                        // peripheral one, skips the logic read and keeps status
                                        // and feedback at zero. A failing read marks the port down
                                        // and leaves the previous cached values in place.
                                        if (statAcqObj != null && !statAcqObj.IsPeripheral) {
                                            error = DeviceAccessObj.GetLogicStatusAndFeedBack(p, out newStatus, out newFeedback);
                                            if (error != 0) {
                                                portStatus.NotCommunicating = true;
                                                continue;
                                            }
                                        }

                                        try {
                                            // Converts the feedback number to text through the
                                            // status object of the snapshot's first subscriber.
                                            // Any exception here, including a missing object,
                                            // yields an empty string.
                                            strFeedback = lstUpdates[0].Status[p].FeedbackToText(newFeedback, m_bIsSIConnection);
                                        } catch {
                                            strFeedback = "";
                                        }

                                        // Save the new values
                                        portStatus.Status = newStatus;
                                        portStatus.Feedback = newFeedback;
                                        portStatus.StrStartus = strHelp;
                                        portStatus.StrFeedback = strFeedback;
                                    } else {
                                        // The cache is fresh, so this reuses what another
                                        // subscriber or an earlier tick stored. That includes a
                                        // NotCommunicating flag set within the last 250 ms.
                                        newStatus = portStatus.Status;
                                        newFeedback = portStatus.Feedback;
                                        strHelp = portStatus.StrStartus;
                                        strFeedback = portStatus.StrFeedback;
                                    }

                                    // A new args object is built on each visit and kept on the
                                    // shared port entry. The second phase posts whichever args the
                                    // port holds at that point, the same instance for every
                                    // subscriber of the port.
                                    portStatus.e = new ZenmeTro.StatusFeedbackEventArgs(p, newStatus, strHelp, newFeedback, strFeedback);

                                    // The control object's fields are written directly on the
                                    // timer's pool thread, not through BeginInvoke.
                                    if (contAcqObj != null) {
                                        try {
                                            contAcqObj.m_Status = newStatus;
                                            contAcqObj.m_Feedback = newFeedback;
                                            contAcqObj.m_strStatus = strHelp;
                                            contAcqObj.m_strFeedback = strFeedback;
                                        } catch { }
                                    }
                                }
                            }
                        }
                    }

                    /// Second step - throw events that are in the events list
                    for (int i = 0; i < lstUpdates.Count; i++) {
                        // Events go out only after every port has been read, so all subscribers
                        // see the same comm state for a port in this tick.
                        List<LockableStatus> lstState = lstStates[i];

                        for (int p = 0; p < lstState.Count; p++) {
                            lock (lstState[p]) {
                                //Check if update is required on this port.
                                if (lstState[p].UpdateReason == StatusUpdateReasonState.Stopped) {
                                    continue;
                                }

                                PortStatus portStatus = m_StatusLastUpdate[p];
                                lock (portStatus) {
                                    // A comm event is raised when the state changed since the end
                                    // of the previous tick. It is also raised, for a subscriber
                                    // whose Started bit is still set, whenever the port is down.
                                    // Example: a subscriber starts status on a port that went down
                                    // ten ticks ago. Nothing changed, but Started makes it receive
                                    // CommLost once.
                                    if (portStatus.NotCommunicating != portStatus.PrevNotCommunicating || ((lstState[p].UpdateReason & StatusUpdateReasonState.Started) != 0 && portStatus.NotCommunicating)) {
                                        m_AsyncControl.BeginInvoke(new AcquisitionUpdateDE.DoOnCommLost_del(lstUpdates[i].OnCommLost), new object[] { new CommLostEventArgs(p, portStatus.NotCommunicating ? CommLostTypes.CommLost : CommLostTypes.CommRegained) });
                                    }

                                    // Status events go only to subscribers asking for status or
                                    // control, and only while the port answers. Parameter-only and
                                    // comm-monitor flags receive comm events alone.
                                    if (portStatus.NotCommunicating == false && ((lstState[p].UpdateReason & (StatusUpdateReasonState.StatusUpdates | StatusUpdateReasonState.ControlUpdates)) != 0)) {
                                        // BeginInvoke queues the callback to the control's thread
                                        // and returns at once, so the timer never waits on
                                        // subscriber code.
                                        m_AsyncControl.BeginInvoke(new AcquisitionUpdateDE.DoOnStatusFeedbackUpdate_del(lstUpdates[i].OnStatusFeedbackUpdate), new object[] { portStatus.e});
                                    }
                                }
                                // Started is cleared after one pass whether or not an event was
                                // sent, so the first-tick CommLost is delivered once. If this
                                // leaves no bits, the flags equal Stopped and the port is skipped
                                // for this subscriber from then on.
                                lstState[p].UpdateReason &= ~StatusUpdateReasonState.Started;
                            }
                        }
                    }

                    // PrevNotCommunicating is copied for every port only after both phases. Each
                    // subscriber in the tick thus compares against the same previous state;
                    // copying earlier would let only the first subscriber see a change.
                    for (int i = 0; i < m_StatusLastUpdate.Count; i++) {
                        PortStatus stat = m_StatusLastUpdate[i];
                        lock (stat) {
                            stat.PrevNotCommunicating = stat.NotCommunicating;
                        }
                    }
                } finally {
                    Monitor.Exit(m_StatusTimerUpdateObj);
                }
            }
        }
#endregion //Internal methods (called by AcquisitionUpdate)

#region Public methods (called by the public interface)
        /// <summary>
        /// Start status updates.
        /// </summary>
        /// <param name="acqUpdate">Acquisition update which starts updates</param>
        /// <param name="nPortValue">Port number</param>
        /// <returns>error</returns>
        internal int StartStatusUpdates(AcquisitionUpdateDE acqUpdate, int nPortValue) {
            // The indexers throw if the subscriber was never connected or the port is out of
            // range. Otherwise the method returns 0.
            LockableStatus stat = null;
            lock (m_AllStatus) {
                stat = m_AllStatus[acqUpdate][nPortValue];
            }

            lock (stat) {
                // Started is set together with StatusUpdates, so the next tick sends CommLost at
                // once if the port is already down instead of waiting for a change.
                stat.UpdateReason |= StatusUpdateReasonState.Started | StatusUpdateReasonState.StatusUpdates;
            }
            return 0;
        }

        /// <summary>
        /// Stop status updates.
        /// </summary>
        /// <param name="acqUpdate">Acquisition update which starts updates</param>
        /// <param name="nPortValue">Port number</param>
        /// <returns>error</returns>
        internal int StopStatusUpdates(AcquisitionUpdateDE acqUpdate, int nPortValue) {
            LockableStatus stat = null;
            lock (m_AllStatus) {
                stat = m_AllStatus[acqUpdate][nPortValue];
            }

            lock (stat) {
                // Only the StatusUpdates bit is cleared. If nothing else is set, the flags become
                // zero, which equals Stopped, and the timer skips the port entirely for this
                // subscriber, comm check included. Port 0 keeps CommLostMonitor from Connect and
                // stays watched.
                stat.UpdateReason &= ~StatusUpdateReasonState.StatusUpdates;
            }
            return 0;
        }

        /// <summary>
        /// Start control updates.
        /// </summary>
        /// <param name="acqUpdate">Acquisition update which starts updates</param>
        /// <param name="nPortValue">Port number</param>
        /// <returns>error</returns>
        internal int StartControl(AcquisitionUpdateDE acqUpdate, int nPortValue) {
            LockableStatus stat = null;
            lock (m_AllStatus) {
                stat = m_AllStatus[acqUpdate][nPortValue];
            }

            lock (stat) {
                // Started makes the next tick report an already lost port. ControlUpdates makes
                // the timer read status and copy it into the subscriber's control object.
                stat.UpdateReason |= StatusUpdateReasonState.Started;
                stat.UpdateReason |= StatusUpdateReasonState.ControlUpdates;
            }
            return 0;
        }

        /// <summary>
        /// Stop control updates.
        /// </summary>
        /// <param name="acqUpdate">Acquisition update which starts updates</param>
        /// <param name="nPortValue">Port number</param>
        /// <returns>error</returns>
        public int StopControl(AcquisitionUpdateDE acqUpdate, int nPortValue) {
            LockableStatus stat = null;
            lock (m_AllStatus) {
                stat = m_AllStatus[acqUpdate][nPortValue];
            }

            lock (stat) {
                // Clears only ControlUpdates. With no other bits left, the port reverts to Stopped
                // for this subscriber.
                stat.UpdateReason &= ~StatusUpdateReasonState.ControlUpdates;
            }
            return 0;
        }

        /// <summary>
        /// Returns the cached values of one subscriber's parameters that it should see now, and
        /// records them as delivered. Locks m_AllParameters, then m_ParamLastUpdate, the same order
        /// AddParameters and SetParameterUpdateInterval use.
        /// </summary>
        internal List<ZenmeTro.ParameterValue_ID> GetLastValues(AcquisitionUpdateDE acqUpdateDE) {
            List<ZenmeTro.ParameterValue_ID> lstRet = new List<ParameterValue_ID>();

            lock (m_AllParameters) {
                if (!m_AllParameters.ContainsKey(acqUpdateDE)) {
                    return lstRet;
                }

                lock (m_ParamLastUpdate) {
                    Dictionary<ParameterID, ParamID_Interval> pars = m_AllParameters[acqUpdateDE];
                    // AddParameters creates this entry together with the subscriber's parameter
                    // dictionary, so it exists whenever the check above passed.
                    Dictionary<ParameterID, DateTime_ValID> acqPrevVals = m_ParamPrevUpdate[acqUpdateDE];


                    foreach (ParamID_Interval par in pars.Values) {
                        if (m_ParamLastUpdate.ContainsKey(par.Parameter)) {
                            DateTime_ValID date_val = m_ParamLastUpdate[par.Parameter];
                            DateTime_ValID date_valPrev;
                            if (!acqPrevVals.TryGetValue(par.Parameter, out date_valPrev)) {
                                date_valPrev = null;
                            }

                            // A value is returned in any of these cases: the subscriber wants
                            // every value on each call, the parameter is new or was lost and read
                            // again, nothing was delivered before, or the internal value or link
                            // differs from the last one delivered. Example: 12 delivered last call
                            // and still 12 with the same link returns nothing; 13 returns the new
                            // value.
                            if (acqUpdateDE.m_bParametersUpdateAtRate || par.NotReadYet || date_valPrev == null
                                || date_valPrev.Value_ID.InternalValue != date_val.Value_ID.InternalValue 
                                || ! date_valPrev.Value_ID.ParameterLink.Equals(date_val.Value_ID.ParameterLink)) 
                            {
                                lstRet.Add(date_val.Value_ID);
                                par.NotReadYet = false;
                            }

                            // Stores a copy, not the cached object. LinkWasWritten replaces
                            // Value_ID on the cached entry in place. Sharing that entry would
                            // change the stored previous link too and hide the link change from
                            // the comparison above.
                            DateTime_ValID dateVal = new DateTime_ValID();
                            dateVal.Time = date_val.Time;
                            dateVal.Value_ID = new ParameterValue_ID(date_val.Value_ID.ParameterID, date_val.Value_ID.EngineeringValue, date_val.Value_ID.InternalValue, date_val.Value_ID.ParameterLink);

                            if (acqPrevVals.ContainsKey(par.Parameter)) {
                                acqPrevVals[par.Parameter] = dateVal;
                            } else {
                                acqPrevVals.Add(par.Parameter, dateVal);
                            }
                        } else {
                            // There is no cached value because the parameter was never read, its
                            // read failed or its port is down. The last delivery is forgotten and
                            // the parameter marked unread, so the next good reading is returned
                            // even if it equals the old one.
                            acqPrevVals.Remove(par.Parameter);
                            par.NotReadYet = true;
                        }
                    }
                }
            }

            return lstRet;
        }

        /// <summary>
        /// Set the parameter update interval.
        /// </summary>
        /// <param name="acqUpdateDE">Acquisition update</param>
        /// <param name="interval">Interval in milliseconds</param>
        /// <returns>error</returns>
        public int SetParameterUpdateInterval(AcquisitionUpdateDE acqUpdateDE, int interval) {
            // The interval is stored for parameters added later. Existing ParamID_Interval entries
            // keep their Interval, because AddParameters applies it only when it creates one.
            lock (m_AllParameters) {
                if (m_ParameterUpdateIntervals.ContainsKey(acqUpdateDE)) {
                    m_ParameterUpdateIntervals[acqUpdateDE] = interval;
                } else {
                    m_ParameterUpdateIntervals.Add(acqUpdateDE, interval);
                }

                lock (m_ParamLastUpdate) {
                    // Clearing the delivered values makes the next GetLastValues call return every
                    // cached parameter of this subscriber, since there is nothing to compare
                    // against.
                    if (m_ParamPrevUpdate.ContainsKey(acqUpdateDE)) {
                        m_ParamPrevUpdate[acqUpdateDE].Clear();
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Add parameters to the periodic update.
        /// </summary>
        /// <param name="acqUpdateDE">Acquisition update</param>
        /// <param name="parameterIDs">Parameters to add</param>
        /// <returns>error</returns>
        public int AddParameters(AcquisitionUpdateDE acqUpdateDE, List<ParameterID> parameterIDs) {
            // Only parameters new to this subscriber are collected here for scheduling. Ones
            // already present keep their existing schedule entry and are only re-armed.
            List<ParamID_Interval> lstNew = new List<ParamID_Interval>();

            lock (m_AllParameters) {
                if (!m_AllParameters.ContainsKey(acqUpdateDE)) {
                    m_AllParameters.Add(acqUpdateDE, new Dictionary<ParameterID, ParamID_Interval>());
                }

                lock (m_ParamLastUpdate) {
                    if (!m_ParamPrevUpdate.ContainsKey(acqUpdateDE)) {
                        m_ParamPrevUpdate.Add(acqUpdateDE, new Dictionary<ParameterID, DateTime_ValID>());
                    }
                }

                // New parameters default to 1000 ms unless SetParameterUpdateInterval was called
                // for this subscriber beforehand.
                int interval = 1000;
                if (m_ParameterUpdateIntervals.ContainsKey(acqUpdateDE)) {
                    interval = m_ParameterUpdateIntervals[acqUpdateDE];
                }

                Dictionary<ParameterID, ParamID_Interval> pars = m_AllParameters[acqUpdateDE];
                foreach (ParameterID parID in parameterIDs) {
                    ParamID_Interval par;
                    if (!pars.ContainsKey(parID)) {
                        par = new ParamID_Interval();
                        par.Parameter = parID;
                        par.Interval = interval;
                        par.StopUpdating = false;
                        // NotReadYet makes GetLastValues return the first cached value even if an
                        // earlier delivery held the same number.
                        par.NotReadYet = true;
                        pars.Add(parID, par);
                        lstNew.Add(par);
                    } else {
                        par = pars[parID];
                        // Re-adding a known parameter marks it unread, so its current value is
                        // delivered again on the next GetLastValues call.
                        lock (par) {
                            par.StopUpdating = false;
                            par.NotReadYet = true;
                        }
                    }
                }
            }

            // New parameters are due immediately. Another batch may already use the same timestamp
            // key, so the list is appended to it, since SortedList.Add throws on a duplicate key.
            // With no new parameters, an empty batch is queued and simply passed over.
            lock (m_ParamUpdateTimes) {
                DateTime now = DateTime.UtcNow;
                if (m_ParamUpdateTimes.ContainsKey(now)) {
                    m_ParamUpdateTimes[now].AddRange(lstNew);
                } else {
                    m_ParamUpdateTimes.Add(now, lstNew);
                }
            }

            // On the first call this starts the thread. Later calls signal the event so the new
            // batch is read now instead of after the current wait. After disposal the field is
            // null and nothing happens.
            lock (m_AsyncControl) {
                if (m_UpdateParameterThread != null) {
                    if (m_UpdateParameterThread.ThreadState == System.Threading.ThreadState.Unstarted) {
                        m_UpdateParameterThread.Start();
                    } else {
                        m_ParametersResetEvent.Set();
                    }
                }
            }

            // ParameterUpdates makes the port non-Stopped for this subscriber, so the timer runs
            // its comm check there. That check sets the NotCommunicating flag the parameter thread
            // tests before each read. The indexers throw if the subscriber was never connected or
            // a parameter's Port is out of range.
            lock (m_AllStatus) {
                foreach (ParameterID parID in parameterIDs) {
                    LockableStatus stat = m_AllStatus[acqUpdateDE][parID.Port];
                    lock (stat) {
                        stat.UpdateReason |= StatusUpdateReasonState.ParameterUpdates;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Get the parameters of the periodic update.
        /// </summary>
        /// <param name="acqUpdate">Acquisition update</param>
        /// <param name="parameterIDs">The parameters</param>
        /// <returns>error</returns>
        public int GetParameters(AcquisitionUpdateDE acqUpdate, out List<ParameterID> parameterIDs) {
            // Returns a copy of the subscriber's parameter IDs, empty when it has none. The return
            // value is 0 in both cases.
            parameterIDs = new List<ParameterID>();

            lock (m_AllParameters) {
                if (!m_AllParameters.ContainsKey(acqUpdate)) {
                    return 0;
                }

                parameterIDs.AddRange(m_AllParameters[acqUpdate].Keys);
            }

            return 0;
        }

        /// <summary>
        /// Remove parameters from the periodic update.
        /// </summary>
        /// <param name="acqUpdate">Acquisition update</param>
        /// <param name="parameterIDs">Parameters to remove</param>
        /// <returns>error</returns>
        public int RemoveParameters(AcquisitionUpdateDE acqUpdate, List<ParameterID> parameterIDs) {
            lock (m_AllParameters) {
                if (!m_AllParameters.ContainsKey(acqUpdate)) {
                    return 0;
                }

                Dictionary<ParameterID, ParamID_Interval> pars = m_AllParameters[acqUpdate];
                foreach (ParameterID parID in parameterIDs) {
                    if (pars.ContainsKey(parID)) {
                        ParamID_Interval par = pars[parID];
                        lock (par) {
                            // The thread may still hold this object in a scheduled batch.
                            // StopUpdating makes the thread skip it without rescheduling, so it
                            // leaves the schedule at its next due time. Its cached value in
                            // m_ParamLastUpdate stays.
                            par.StopUpdating = true;
                        }
                        pars.Remove(parID);
                    }
                }

                // Lock order is m_AllParameters, then m_AllStatus. The status timer holds
                // m_AllStatus only briefly, for its snapshot.
                lock (m_AllStatus) {
                    // Ports that have no parameters left
                    List<bool> lstNoParams = new List<bool>(DeviceAccess.PortCount);
                    for (int i = 0; i < DeviceAccess.PortCount; i++) {
                        lstNoParams.Add(true);
                    }

                    // Example: with 4 ports and remaining parameters only on port 2, ports 0, 1
                    // and 3 lose ParameterUpdates for this subscriber. On a port that never had
                    // the bit, clearing it changes nothing.
                    foreach (ParameterID parID in pars.Keys) {
                        lstNoParams[parID.Port] = false;
                    }

                    for (int i = 0; i < DeviceAccess.PortCount; i++) {
                        if (lstNoParams[i]) {
                            LockableStatus stat = m_AllStatus[acqUpdate][i];
                            lock (stat) {
                                stat.UpdateReason &= ~StatusUpdateReasonState.ParameterUpdates;
                            }
                        }
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Parameter update thread.
        /// </summary>
        private void UpdateParametersThread() {
            // Runs while m_bContinueParameterThread is true. Each pass takes the earliest batch,
            // reads each parameter that is due into m_ParamLastUpdate and reschedules it. Between
            // passes it sleeps until the next key or until AddParameters or DoDispose signals the
            // event. strEngValue and linkID are reused across readings and are stored only by a
            // reading that set them without error.
            string strEngValue = "";
            ParameterID linkID = new ParameterID(0, 0, ParameterType.RealParameter);

            while (m_bContinueParameterThread) {
                DateTime startTime = DateTime.UtcNow;
                List<ParamID_Interval> lstParams = null;

                lock (m_ParamUpdateTimes) {
                    if (m_ParamUpdateTimes.Keys.Count > 0) {
                        // SortedList keeps keys ascending, so index 0 is the earliest batch. It is
                        // taken without checking the clock: the wait at the end of the previous
                        // pass is what delays it. A signal can therefore bring a batch forward,
                        // and the half-interval check below limits the extra reads this causes.
                        lstParams = m_ParamUpdateTimes[m_ParamUpdateTimes.Keys[0]];
                        m_ParamUpdateTimes.Remove(m_ParamUpdateTimes.Keys[0]);
                    } else {
                        lstParams = null;
                    }
                }

                if (lstParams != null) {
                    foreach (ParamID_Interval par in lstParams) {
                        if (!m_bContinueParameterThread) {
                            break;
                        }

                        bool bRead = true;
                        try {
                            // The port cache is filled by the status timer. A down port drops the
                            // parameter's cached value, which GetLastValues turns into NotReadYet,
                            // and the read is skipped. An invalid port index also skips the read,
                            // through the catch.
                            PortStatus portStatus = m_StatusLastUpdate[par.Parameter.Port];
                            lock (portStatus) {
                                if (portStatus.NotCommunicating) {
                                    lock (m_ParamLastUpdate) {
                                        if (m_ParamLastUpdate.ContainsKey(par.Parameter)) {
                                            m_ParamLastUpdate.Remove(par.Parameter);
                                        }
                                    }
                                    bRead = false;
                                }
                            }
                        } catch {
                            bRead = false;
                        }

                        lock (par) {
                            // A removed parameter is dropped here. The continue also skips
                            // rescheduling, so the parameter disappears from the schedule.
                            if (par.StopUpdating) {
                                continue;
                            }

                            lock (m_ParamLastUpdate) {
                                if (bRead) {
                                    DateTime now = DateTime.UtcNow;
                                    // A value read less than Interval/2 - 20 ms ago is not read
                                    // again. Example: Interval 1000 gives 480 ms. Two subscribers
                                    // polling the same parameter share its cached entry, so the
                                    // second reading within 480 ms reuses the first.
                                    if (m_ParamLastUpdate.ContainsKey(par.Parameter) && now < m_ParamLastUpdate[par.Parameter].Time.AddMilliseconds(par.Interval / 2 - 20)) {
                                        bRead = false;
                                    }
                                }
                            }
                        }

                        if (bRead) {
                            int internalValue;
                            // Each failing step removes the cached value. GetLastValues then stops
                            // returning the stale reading and treats the next good one as new.
                            int error = DeviceAccessObj.GetParameterValue(par.Parameter, out internalValue);
                            if (error != 0) {
                                lock (m_ParamLastUpdate) {
                                    if (m_ParamLastUpdate.ContainsKey(par.Parameter)) {
                                        m_ParamLastUpdate.Remove(par.Parameter);
                                    }
                                }
                            }

                            if (error == 0) {
                                error = DeviceAccessObj.ConvertParameterInternalValueToEngineer(par.Parameter, internalValue, out strEngValue);
                                if (error != 0) {
                                    lock (m_ParamLastUpdate) {
                                        if (m_ParamLastUpdate.ContainsKey(par.Parameter)) {
                                            m_ParamLastUpdate.Remove(par.Parameter);
                                        }
                                    }
                                }
                            }

                            if (error == 0) {
                                bool bReadLink = true;
                                lock (m_ParamLastUpdate) {
                                    // A cached link number of zero or more is reused, so the link
                                    // is read from the device only on a first reading or when the
                                    // cached number is negative. LinkWasWritten keeps the cached
                                    // link current when a link write is reported.
                                    if (m_ParamLastUpdate.ContainsKey(par.Parameter) && m_ParamLastUpdate[par.Parameter].Value_ID.ParameterLink.Number >= 0) {
                                        linkID = m_ParamLastUpdate[par.Parameter].Value_ID.ParameterLink;
                                        bReadLink = false;
                                    }
                                }

                                if (bReadLink) {
                                    int linkNumber;
                                    error = DeviceAccessObj.GetParameterLinkValue(par.Parameter, out linkNumber);
                                    if (error != 0) {
                                        lock (m_ParamLastUpdate) {
                                            if (m_ParamLastUpdate.ContainsKey(par.Parameter)) {
                                                m_ParamLastUpdate.Remove(par.Parameter);
                                            }
                                        }
                                    }
                                    // linkID is built even after a failed link read, but error
                                    // then stays non-zero and it is not stored.
                                    linkID = new ParameterID(par.Parameter.Port, linkNumber, par.Parameter.Type);
                                }
                            }

                            if (error == 0) {
                                // The reading replaces the shared entry with a fresh time stamp,
                                // which the half-interval check measures from.
                                ParameterValue_ID value = new ParameterValue_ID(par.Parameter, strEngValue, internalValue, linkID);
                                DateTime_ValID dateVal = new DateTime_ValID();
                                dateVal.Value_ID = value;
                                dateVal.Time = DateTime.UtcNow;

                                lock (m_ParamLastUpdate) {
                                    if (m_ParamLastUpdate.ContainsKey(value.ParameterID)) {
                                        m_ParamLastUpdate[value.ParameterID] = dateVal;
                                    } else {
                                        m_ParamLastUpdate.Add(value.ParameterID, dateVal);
                                    }
                                }
                            }
                        }

                        // Schedule the next reading
                        DateTime nextTime = startTime.AddMilliseconds(par.Interval * 3d / 4d);
                        // The next time counts from the start of this pass at three quarters of
                        // the interval. Example: Interval 1000 and a pass starting at T gives
                        // T+750 ms. If the pass took longer than that, the reading is due 50 ms
                        // from now. Skipped readings are rescheduled the same way, so a down port
                        // keeps being retried.
                        if (nextTime <= DateTime.UtcNow) {
                            nextTime = DateTime.UtcNow.AddMilliseconds(50);
                        }

                        // Parameters due at the same instant share one batch list.
                        lock (m_ParamUpdateTimes) {
                            if (!m_ParamUpdateTimes.ContainsKey(nextTime)) {
                                m_ParamUpdateTimes.Add(nextTime, new List<ParamID_Interval>());
                            }
                            m_ParamUpdateTimes[nextTime].Add(par);
                        }
                    }
                } else {
                    // Nothing is scheduled, so the thread sleeps until AddParameters or DoDispose
                    // signals, or for at most 60 s, and then loops to check again.
                    m_ParametersResetEvent.WaitOne(60000, false);
                }

                // The thread sleeps only when the next batch is more than 20 ms away; otherwise it
                // loops on at once. A signal ends the wait early, for example when AddParameters
                // queues a batch due now.
                TimeSpan waitTime = TimeSpan.Zero;
                lock (m_ParamUpdateTimes) {
                    if (m_ParamUpdateTimes.Keys.Count > 0) {
                        waitTime = m_ParamUpdateTimes.Keys[0] - DateTime.UtcNow;
                    }
                }

                if (waitTime.TotalMilliseconds > 20) {
                    try {
                        m_ParametersResetEvent.WaitOne(waitTime, false);
                    } catch {
                    }
                }
            }
        }

        /// <summary>
        /// A parameter link was written.
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">The link change</param>
        internal void LinkWasWritten(object sender, LinkChangedEventArgs e) {
            // Changes the cached link of the sink parameter to the source and keeps its value and
            // time. GetLastValues then sees a link different from the one delivered and returns
            // the value. The thread reuses this link when its number is zero or more. Nothing
            // happens if the sink has no cached value.
            lock (m_ParamLastUpdate) {
                if (m_ParamLastUpdate.ContainsKey(e.Sink)) {
                    ParameterValue_ID value = m_ParamLastUpdate[e.Sink].Value_ID;
                    value = new ParameterValue_ID(value.ParameterID, value.EngineeringValue, value.InternalValue, e.Source);
                    m_ParamLastUpdate[e.Sink].Value_ID = value;
                }
            }
        }


#endregion

        #region IDisposable Members

        /// <summary>
        /// Dispose object.
        /// </summary>
        public void Dispose()
        {
            // SuppressFinalize after cleanup, so the finalizer does not run DoDispose again.
            DoDispose();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Do dispose.
        /// </summary>
        private void DoDispose() {
            // A second call finds the thread and timer fields null and does nothing more. The
            // thread is signaled and not joined, so it finishes the parameter it is reading before
            // it sees the flag. A never-started thread is just dropped, and nulling the field
            // keeps AddParameters from starting it.
            lock (m_AsyncControl) {
                if (m_UpdateParameterThread != null && m_UpdateParameterThread.ThreadState != System.Threading.ThreadState.Unstarted) {
                    m_bContinueParameterThread = false;
                    m_ParametersResetEvent.Set();
                }
                m_UpdateParameterThread = null;

                if (m_StatusTimer != null) {
                    // Stopping the timer ends new ticks, but a tick already running on a pool
                    // thread completes and may still post events.
                    m_StatusTimer.Stop();
                    m_StatusTimer.Dispose();
                }
                m_StatusTimer = null;
            }
        }

        /// <summary>
        /// Finalizer.
        /// </summary>
        ~CentralUpdateDE()
        {
            // Reached only when Dispose was not called; it stops the timer and the thread in the
            // same way.
            DoDispose();
        }
        #endregion

        /// <summary>
        /// Data for last port status
        /// </summary>
        protected class PortStatus {
            /// <summary>
            /// Is port communication lost flag
            /// </summary>
            public bool NotCommunicating = false;

            /// <summary>
            /// Previous status of communication flag
            /// </summary>
            public bool PrevNotCommunicating = false;

            /// <summary>
            /// The status
            /// </summary>
            public int Status = 0;

            /// <summary>
            /// The feedback
            /// </summary>
            public int Feedback = 0;

            /// <summary>
            /// The status and feedback event args
            /// </summary>
            public ZenmeTro.StatusFeedbackEventArgs e = new ZenmeTro.StatusFeedbackEventArgs(0, 0, "", 0, "");

            /// <summary>
            /// Time of last communication
            /// </summary>
            public DateTime LastUpdate = DateTime.UtcNow.AddSeconds(-5);


            /// <summary>
            /// String of status update
            /// </summary>
            public string StrStartus = "";

            /// <summary>
            /// String of feedback update
            /// </summary>
            public string StrFeedback = "";
        }

        /// <summary>
        /// Data for status update - lockable.
        /// </summary>
        protected class LockableStatus {
            /// <summary>
            /// State of update for this status and feedback
            /// </summary>
            public StatusUpdateReasonState UpdateReason = StatusUpdateReasonState.Stopped;
        }

        /// <summary>
        /// A data for parameter update.
        /// </summary>
        protected class ParamID_Interval {
            /// <summary>
            /// The periodic update interval
            /// </summary>
            public int Interval;

            /// <summary>
            /// The parameter
            /// </summary>
            public ParameterID Parameter;
            
            /// <summary>
            /// Flag of stop the updating
            /// </summary>
            public bool StopUpdating = false;

            /// <summary>
            /// Flag of not yet read
            /// </summary>
            public bool NotReadYet = false;
        }

        /// <summary>
        /// A data holder for parameter date and id.
        /// </summary>
        protected internal class DateTime_ValID {
            /// <summary>
            /// The value and ID
            /// </summary>
            public ParameterValue_ID Value_ID;

            /// <summary>
            /// The date and time
            /// </summary>
            public DateTime Time;
        }

#region Internals
        /// <summary>
        /// A status and feedback update status enum.
        /// </summary>
        protected internal enum StatusUpdateReasonState {
            /// <summary>
            /// Stopped
            /// </summary>
            Stopped = 0,

            /// <summary>
            /// Started
            /// </summary>
            Started = 0x01,

            /// <summary>
            /// Comm lost monitor
            /// </summary>
            CommLostMonitor = 0x02,

            /// <summary>
            /// Status and feedback updates
            /// </summary>
            StatusUpdates = 0x04,

            /// <summary>
            /// Control updates
            /// </summary>
            ControlUpdates = 0x08,

            /// <summary>
            /// Parameter updates
            /// </summary>
            ParameterUpdates = 0x10
        };
#endregion
    }
}
