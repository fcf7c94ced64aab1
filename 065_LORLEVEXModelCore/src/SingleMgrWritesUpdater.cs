/*
 * Registers itself with WritesManager for one node when constructed, and raises WriteDone through
 * MainInvoker each time WritesManager hands it an update set from that node that holds writes.
 * Close takes it off WritesManager's list for the same node, after which it gets no more calls.
 */
using LORLEVEX.Utilities;
using System;

namespace LORLEVEX.Model.Core
{
    public sealed class SingleMgrWritesUpdater
    {
        #region Properties
        public INode Node { get; private set; }
        public event EventHandler<UpdatedDataSet> WriteDone;
        private IThreadInvoker m_mainInvoker_99 = ThreadInvoker.Current;
        public IThreadInvoker MainInvoker
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return m_mainInvoker_99;
            }
            set
            {
                // A null invoker is swapped for AsyncInvoker.Instance, so this setter never stores
                // null.
                if (value.IsNull())
                {
                    value = AsyncInvoker.Instance;
                }
                m_mainInvoker_99 = value;
            }
        }
        #endregion Properties

        #region Constructors
        public SingleMgrWritesUpdater(INode node)
        {
            if (node.IsNull())
            {
                throw new ArgumentNullException("topDataManager");
            }
            this.Node = node;
            // Node is set before registering because the registration is keyed by the node.
            WritesManager.UpdaterAdded_99(this, node);
        }
        #endregion Constructors

        #region Methods

        public void Close()
        {
            WritesManager.UpdaterRemoved_99(this, this.Node);
        }

        internal void OnWriteDone_99(UpdatedDataSet info)
        {
            // The event is passed to the invoker rather than invoked here, so MainInvoker decides
            // which thread WriteDone runs on.
            m_mainInvoker_99.BeginThreadInvoke(WriteDone, this, info);
        }
        #endregion Methods
    }
}
