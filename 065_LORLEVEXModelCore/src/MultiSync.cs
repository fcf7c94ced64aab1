/*
 * Acts as a sync updater that forwards each sync set to subscribers of Update, with itself as
 * sender. It requires a non-null node and builds its Items collection with itself as owner.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core
    {
    /// <summary>
    /// Default Sync Updater. Synchronizes from a single topDataManager.
    /// </summary>
    public sealed class MultiSync : ISyncUpdater
        {
        internal readonly INode m_topDataManager_AA00r;
        public INode Node
            {
            [DebuggerStepThrough]
            get { return m_topDataManager_AA00r; }
            }

        public event EventHandler<EventArgs<UpdatedDataSet>> Update;
        public MultiSync(INode topDataManager)
            {
            // A null node throws before any field is assigned.
            if(topDataManager.IsNull())
                throw new ArgumentNullException("topDataManager");
            m_topDataManager_AA00r = topDataManager;
            Items = new MultiSyncItems(this);
            }

        /// <summary>
        /// The Items version is covariant, so you can pass in this just as an ICollection&lt;IChangingData&gt;
        /// </summary>
        public ICollection<IChangingData> Items
            {
            get;
            private set;
            }

        #region ISyncUpdater Methods

        void ISyncUpdater.PerformSync_AA00(UpdatedDataSet set)
            {
            try
                {
                // A set is wrapped in new EventArgs on every call; with no subscribers, nothing is
                // raised.
                Update.RaiseEvent(this, new EventArgs<UpdatedDataSet>(set));
                }
            catch(Exception execp)
                {
                // Handler exceptions are logged as errors and swallowed, so the code that started
                // the sync carries on.
                CentralManager.s_logger_99r.Error("Sync had failure", execp);
                }
            }

        #endregion
        }
    }
