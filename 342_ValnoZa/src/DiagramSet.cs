/*
 * Component that owns the diagram root collection, tracks the selected diagram and drives
 * parameter updates for it. Device access is per thread: documents pass in their main-thread
 * DeviceAccess, and the set returns a clone made for the calling thread, plus a lazily created
 * acquisition update, from a two-level table guarded by a lock on that table. SetMainThreadDA
 * registers the original instance for the main thread, CleanUpDeviceAccessOnCurrentThread releases
 * one thread's entries, and Dispose releases the clones. Changing the selection raises a
 * cancellable BeforeSelect and then AfterSelect, stopping updates on the old diagram and starting
 * them on the new one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using ZenmeTro;
using DALMELIO.DrvAPI;
using System.Windows.Forms;
using System.Threading;

namespace ValnoZa
{
    [ToolboxBitmap(typeof(DiagramSet), "DiagramSet.bmp")]
    public class DiagramSet : Component, IDiagramSet
    {
        #region Members
        private ToolTip m_ToolTip;
        private ThreadInvoker m_mainInvoker;
        private DiagramRootCollection m_DiagramCollection;
        /// <summary>
        /// Changed only by SetSelectedDiagramID; null means no diagram is selected.
        /// </summary>
        private IDiagramDoc m_SelectedDiagramDoc;
        /// <summary>
        /// volatile, so a loader polling it between stages sees a change made on another thread.
        /// </summary>
        internal volatile bool m_bCancelDiagramAdd = false;
        #endregion

        #region IDiagramSet

        public ThreadInvoker ThreadInvoker
        {
            get
            {
                return m_mainInvoker;
            }
        }

        public SynchronizationContext Context
        {
            get
            {
                return m_mainInvoker.Context;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IDiagramRootCollection DiagramRoots
        {
            get
            {
                return m_DiagramCollection;
            }
        }

        public IDiagramDoc SelectedDiagram
        {
            get
            {
                return m_SelectedDiagramDoc;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public void GetSelectedDiagramID(out DiagramID diagramID)
        {
            // Outputs null when nothing is selected.
            diagramID = null;
            if (m_SelectedDiagramDoc != null)
            {
                diagramID = m_SelectedDiagramDoc.DiagramID;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ToolTip ToolTip
        {
            get
            {
                return m_ToolTip;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CancelDiagramAdd
        {
            get
            {
                return m_bCancelDiagramAdd;
            }
            set
            {
                m_bCancelDiagramAdd = value;
            }
        }

        #region Internal Functions and Members

        /// <summary>
        /// One thread's DeviceAccess and acquisition update; AcqUpdate is created on first request,
        /// and both fields are nulled by Dispose for clones.
        /// </summary>
        internal class DA_Acq
        {
            public DeviceAccess DeviceAccess;
            public IRAAcquisitionUpdate AcqUpdate;
        }

        /// <summary>
        /// The outer key is the main-thread DeviceAccess a document holds; the inner key is the
        /// thread. Every method here accesses the table under lock(m_ThreadDeviceAccess).
        /// </summary>
        internal Dictionary<DeviceAccess, Dictionary<ThreadID, DA_Acq>> m_ThreadDeviceAccess
            = new Dictionary<DeviceAccess, Dictionary<ThreadID, DA_Acq>>();

        /// <summary>
        /// Per-parameter cache filled by GetNonValueFullInfo and guarded by lock(this); entries are
        /// never removed.
        /// </summary>
        private Dictionary<ParameterID, structFullParameterInfo> m_CachedNonValueFullInfo
            = new Dictionary<ParameterID, structFullParameterInfo>();

        /// <summary>
        /// Returns the calling thread's entry for mainThreadDA, creating the inner dictionary and a
        /// clone on first use; later calls on the same thread return that same clone. For the main
        /// thread, SetMainThreadDA's entry (the original, not a clone) is returned if it was
        /// registered first.
        /// </summary>
        internal DeviceAccess GetDeviceAccess(DeviceAccess mainThreadDA)
        {
            lock (m_ThreadDeviceAccess)
            {
                // The ThreadID constructed here is the key used for the calling thread.
                ThreadID currentThread = new ThreadID();

                Dictionary<ThreadID, DA_Acq> threadSpecificAccess = null;
                if (!m_ThreadDeviceAccess.TryGetValue(mainThreadDA, out threadSpecificAccess))
                {
                    threadSpecificAccess = new Dictionary<ThreadID, DA_Acq>();
                    m_ThreadDeviceAccess.Add(mainThreadDA, threadSpecificAccess);
                }

                DA_Acq toReturn;

                if (!threadSpecificAccess.TryGetValue(currentThread, out toReturn))
                {
                    toReturn = new DA_Acq();
                    toReturn.DeviceAccess = mainThreadDA.Clone();
                    toReturn.AcqUpdate = null;
                    threadSpecificAccess.Add(currentThread, toReturn);
                }



                return toReturn.DeviceAccess;
            }
        }

        /// <summary>
        /// Same lookup and lazy clone as GetDeviceAccess, then creates an acquisition update on
        /// that DeviceAccess once per entry, with CommLostEventHandler as its callback.
        /// </summary>
        internal IRAAcquisitionUpdate GetAcquisitionUpdate(DeviceAccess mainThreadDA)
        {
            lock (m_ThreadDeviceAccess)
            {
                ThreadID currentThread = new ThreadID();

                Dictionary<ThreadID, DA_Acq> threadSpecificAccess = null;
                if (!m_ThreadDeviceAccess.TryGetValue(mainThreadDA, out threadSpecificAccess))
                {
                    threadSpecificAccess = new Dictionary<ThreadID, DA_Acq>();
                    m_ThreadDeviceAccess.Add(mainThreadDA, threadSpecificAccess);
                }

                DA_Acq toReturn;

                if (!threadSpecificAccess.TryGetValue(currentThread, out toReturn))
                {
                    toReturn = new DA_Acq();
                    toReturn.DeviceAccess = mainThreadDA.Clone();
                    toReturn.AcqUpdate = null;
                    threadSpecificAccess.Add(currentThread, toReturn);
                }

                // After Dispose has nulled a clone entry, no acquisition update can be created, so
                // callers receive null.
                if (toReturn.DeviceAccess == null)
                {
                    return null;
                }

                if (toReturn.AcqUpdate == null)
                {
                    toReturn.AcqUpdate = toReturn.DeviceAccess.GetNewAcquisitionUpdate(
                        CommLostEventHandler);
                }

                return toReturn.AcqUpdate;
            }
        }

        /// <summary>
        /// Disposes and removes the calling thread's entry under every main DeviceAccess; a later
        /// GetDeviceAccess on this thread builds a fresh clone.
        /// </summary>
        internal void CleanUpDeviceAccessOnCurrentThread()
        {
            lock (m_ThreadDeviceAccess)
            {
                ThreadID currentThread = new ThreadID();

                foreach (Dictionary<ThreadID, DA_Acq> dThreadDA in m_ThreadDeviceAccess.Values)
                {
                    if (dThreadDA.ContainsKey(currentThread))
                    {
                        if (dThreadDA[currentThread].AcqUpdate != null)
                        {
                            dThreadDA[currentThread].AcqUpdate.Dispose();
                        }

                        if (dThreadDA[currentThread].DeviceAccess != null)
                        {
                            dThreadDA[currentThread].DeviceAccess.Dispose();
                        }

                        dThreadDA.Remove(currentThread);
                    }
                }
            }
        }

        /// <summary>
        /// Registers mainThreadDA itself, not a clone, as the entry for mainThreadID. An existing
        /// entry with a live DeviceAccess is left unchanged. An entry whose DeviceAccess is null or
        /// disposed has its acquisition update disposed and is replaced by a fresh entry.
        /// </summary>
        internal void SetMainThreadDA(DeviceAccess mainThreadDA, ThreadID mainThreadID)
        {
            if (mainThreadDA == null)
            {
                throw new ArgumentNullException("mainThreadDA");
            }

            lock (m_ThreadDeviceAccess)
            {
                Dictionary<ThreadID, DA_Acq> threadSpecificDA = null;
                if (!m_ThreadDeviceAccess.TryGetValue(mainThreadDA, out threadSpecificDA))
                {
                    threadSpecificDA = new Dictionary<ThreadID, DA_Acq>();
                    m_ThreadDeviceAccess.Add(mainThreadDA, threadSpecificDA);
                }

                if (!threadSpecificDA.ContainsKey(mainThreadID))
                {
                    DA_Acq mainThreadAcq = new DA_Acq();
                    mainThreadAcq.DeviceAccess = mainThreadDA;
                    mainThreadAcq.AcqUpdate = null;
                    threadSpecificDA.Add(mainThreadID, mainThreadAcq);
                    return;
                }

                DeviceAccess currentda = threadSpecificDA[mainThreadID].DeviceAccess;

                if (currentda != null && !currentda.IsDisposed)
                {
                    return;
                }

                if (threadSpecificDA[mainThreadID].AcqUpdate != null)
                {
                    threadSpecificDA[mainThreadID].AcqUpdate.Dispose();
                }

                DA_Acq toReplaceWith = new DA_Acq();
                toReplaceWith.DeviceAccess = mainThreadDA;
                toReplaceWith.AcqUpdate = null;
                threadSpecificDA[mainThreadID] = toReplaceWith;
            }
        }

        /// <summary>
        /// Answers from the cache when it can; otherwise it queries the owning document's
        /// thread-specific DeviceAccess and caches the result. If that DeviceAccess is null, the
        /// default struct is returned uncached, so a later call tries again.
        /// </summary>
        public structFullParameterInfo GetNonValueFullInfo(
            IDiagramControl control, ParameterID parameter)
        {
            lock (this)
            {
                structFullParameterInfo paramInfo;
                if (m_CachedNonValueFullInfo.TryGetValue(parameter, out paramInfo))
                {
                    return paramInfo;
                }

                if (control.Document.DiagramDocOwner.DeviceAccess == null)
                {
                    return paramInfo;
                }

                control.Document.DiagramDocOwner.DeviceAccess.
                    GetNonValueOnlineParameterInfo(parameter, out paramInfo);

                m_CachedNonValueFullInfo.Add(parameter, paramInfo);
                return paramInfo;
            }
        }

        /// <summary>
        /// Returns false only when a BeforeSelect handler cancels. A null or unknown diagramID
        /// makes toSelect null, which still deselects the current diagram and raises AfterSelect
        /// with null.
        /// </summary>
        public bool SetSelectedDiagramID(DiagramID diagramID)
        {
            IDiagramDoc toSelect = null;
            lock (this)
            {
                if (DiagramRoots != null && diagramID != null)
                {
                    toSelect = DiagramRoots.FindDiagram(diagramID);
                }
            }

            DiagramSetCancelEventArgs args = new DiagramSetCancelEventArgs(toSelect);
            OnBeforeSelect(args);
            if (args.Cancel)
            {
                return false;
            }

            // The old diagram's updates are stopped and, if GetUpdate returns 0, the parameters it
            // reports are removed before HandleUpdates is turned off.
            if ((m_SelectedDiagramDoc != null) && (m_SelectedDiagramDoc.AcquisitionUpdate != null))
            {
                m_SelectedDiagramDoc.AcquisitionUpdate.Parameters.StopUpdates();

                List<ParameterID> parameters;
                if (m_SelectedDiagramDoc.AcquisitionUpdate.Parameters.GetUpdate(out parameters) == 0)
                {
                    m_SelectedDiagramDoc.AcquisitionUpdate.Parameters.RemoveUpdate(parameters);
                }
            }

            if (m_SelectedDiagramDoc != null)
            {
                m_SelectedDiagramDoc.HandleUpdates = false;
            }

            // The new document gets HandleUpdates set to true before its acquisition updates
            // start, using the same 500 and UpdateAllAtRate arguments as SetUpdateParameters.
            m_SelectedDiagramDoc = toSelect;

            if (m_SelectedDiagramDoc != null)
            {
                m_SelectedDiagramDoc.HandleUpdates = true;

                if (m_SelectedDiagramDoc.AcquisitionUpdate != null)
                {
                    m_SelectedDiagramDoc.AcquisitionUpdate.Parameters.StartUpdates(500, UpdatePriority.UpdateAllAtRate);
                }
            }

            DiagramSetEventArgs args2 = new DiagramSetEventArgs(toSelect);
            OnAfterSelect(args2);

            return true;
        }

        /// <summary>
        /// Any exception while building the DiagramAccess2 or reading DiagramExists is reported as
        /// false.
        /// </summary>
        private bool DiagramExists_v2(DeviceAccess deviceAccess, int port)
        {
            try
            {
                DiagramAccess2 diagramAccess = new DiagramAccess2(deviceAccess, port, true);
                return diagramAccess.DiagramExists;
            }
            catch
            {
                return false;
            }
        }

        public bool DiagramExists(DeviceAccess deviceAccess, int port)
        {
            return DiagramExists_v2(deviceAccess, port);
        }

        #endregion

        #region Events
        public event EventHandler<DiagramSetCancelEventArgs> BeforeSelect;
        public event EventHandler<DiagramSetEventArgs> AfterSelect;
        protected void OnBeforeSelect(DiagramSetCancelEventArgs e)
        {
            ThreadInvoker.InvokeEvent(BeforeSelect, this, e);
        }

        protected void OnAfterSelect(DiagramSetEventArgs e)
        {
            ThreadInvoker.InvokeEvent(AfterSelect, this, e);
        }
        #endregion
        #endregion

        #region Constructors
        /// <summary>
        /// Captures ThreadInvoker.Current on the constructing thread as the main invoker, which
        /// OnDiagramsAdded later posts to. In design mode the ToolTip is created without being
        /// added to the container.
        /// </summary>
        public DiagramSet(IContainer container)
        {
            m_mainInvoker = ThreadInvoker.Current;

            container.Add(this);

            if (DesignMode)
            {
                m_ToolTip = new ToolTip();
            }
            else
            {
                m_ToolTip = new ToolTip(container);
            }
            m_DiagramCollection = new DiagramRootCollection(this);
        }
        #endregion

        /// <summary>
        /// When disposing, each per-thread entry whose DeviceAccess differs from its key has that
        /// DeviceAccess and its acquisition update disposed and nulled; an entry holding the key
        /// instance itself is left alone. The ToolTip and root collection are then disposed under
        /// lock(this).
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                lock (m_ThreadDeviceAccess)
                {
                    foreach (DeviceAccess da in m_ThreadDeviceAccess.Keys)
                    {
                        foreach (DA_Acq acq in m_ThreadDeviceAccess[da].Values)
                        {
                            if (acq.DeviceAccess != da)
                            {
                                if (acq.DeviceAccess != null)
                                {
                                    acq.DeviceAccess.Dispose();
                                }

                                if (acq.AcqUpdate != null)
                                {
                                    acq.AcqUpdate.Dispose();
                                }

                                acq.DeviceAccess = null;
                                acq.AcqUpdate = null;
                            }
                        }
                    }
                }
            }

            lock (this)
            {
                if (m_ToolTip != null)
                {
                    m_ToolTip.Dispose();
                    m_ToolTip = null;
                }
                if (m_DiagramCollection != null)
                {
                    m_DiagramCollection.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        public void SuspendParameterLayout()
        {
            throw new Exception("not implemented");
        }
        public void ResumeParameterLayout()
        {
            throw new Exception("not implemented");
        }


        /// <summary>
        /// Starts or stops acquisition updates on the selected diagram only; with no selection, or
        /// no acquisition update, it does nothing.
        /// </summary>
        public void SetUpdateParameters(bool bUpdateParameters)
        {
            if ((m_SelectedDiagramDoc != null) && (m_SelectedDiagramDoc.AcquisitionUpdate != null))
            {
                if (bUpdateParameters)
                {
                    if (m_SelectedDiagramDoc.AcquisitionUpdate != null)
                    {
                        m_SelectedDiagramDoc.AcquisitionUpdate.Parameters.StartUpdates(500, UpdatePriority.UpdateAllAtRate);
                    }
                }
                else
                {
                    m_SelectedDiagramDoc.AcquisitionUpdate.Parameters.StopUpdates();
                }
            }
        }

        internal void CommLostEventHandler(object sender, CommLostEventArgs e)
        {
        }
        public event EventHandler<DiagramSetCollectionChange> DiagramsAdded;

        public event EventHandler<DiagramSetCollectionChange> DiagramsRemoved;

        private delegate void OnDiagramsAdded_del(
            DiagramSetCollectionChange e);

        /// <summary>
        /// Posts the event asynchronously through BeginThreadInvoke on the main invoker, so
        /// DiagramsAdded handlers run later; OnDiagramsRemoved instead calls InvokeEvent directly.
        /// </summary>
        internal void OnDiagramsAdded(DiagramSetCollectionChange e)
        {
            m_mainInvoker.BeginThreadInvoke(new OnDiagramsAdded_del(DoOnDiagramsAdded), new object[] { e });
        }

        private void DoOnDiagramsAdded(DiagramSetCollectionChange e)
        {
            ThreadInvoker.InvokeEvent(DiagramsAdded, this, e);
        }

        internal void OnDiagramsRemoved(DiagramSetCollectionChange e)
        {
            ThreadInvoker.InvokeEvent(DiagramsRemoved, this, e);
        }
    }
}
