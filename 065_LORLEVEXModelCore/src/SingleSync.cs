using LORLEVEX.Utilities;
using System;

namespace LORLEVEX.Model.Core
{
    /// <summary>
    /// The <see cref="SingleSync"/> class allows a single changing data object
    /// to be watched for synchronized updates in the same way as <see cref="MultiSync"/>.
    /// </summary>
    public sealed class SingleSync : ISyncUpdater
    {
        #region Variables
        /// <summary>
        /// Untyped wrapper around the caller's typed callback, so the sync path can call it without
        /// knowing T.
        /// </summary>
        private readonly Action<Datum, UpdatedDataSet> m_callbackIntermediary_AA00r;
        #endregion Variables

        #region Properties
        private readonly IChangingData m_syncSource_AA00r;
        public IChangingData SyncSource { [System.Diagnostics.DebuggerStepThrough] get { return m_syncSource_AA00r; } }
        #endregion Properties

        #region Constructors
        private SingleSync(IChangingData syncSource, Action<Datum, UpdatedDataSet> callbackIntermediary_AA00)
        {
            m_syncSource_AA00r = syncSource;
            m_callbackIntermediary_AA00r = callbackIntermediary_AA00;
            // Registration happens in the constructor, so every instance returned by Create is
            // already listening.
            SyncManager.ItemAdded_99(this, syncSource, syncSource.Manager.Node);
        }
        #endregion Constructors

        #region Methods

        public void Close()
        {
            // Unregisters from the node the source currently reports; calling Close twice is a
            // no-op after the first removal.
            SyncManager.ItemRemoved_99(this, m_syncSource_AA00r, m_syncSource_AA00r.Manager.Node);
        }

        #endregion Methods

        #region Create
        /// <summary>
        /// Create a single sync item that allows for a user to get a callback
        /// any time the source data changes. <para/>
        /// This callback will allow the user to use the <see cref="MultiSync"/> 
        /// design just for a single <see cref="IChangingData"/> object.
        /// </summary>
        /// <typeparam name="T">The type of data that is being synced</typeparam>
        /// <param name="syncSource">The object to watch for updates</param>
        /// <param name="callback">The callback to get the updates back</param>
        public static SingleSync Create<T>(IChangingData<T> syncSource, Action<Datum<T>, UpdatedDataSet> callback)
        {
            if (syncSource.IsNull())
            {
                throw new ArgumentNullException("syncSource", "item to get updates from must be set");
            }

            if (callback.IsNull())
            {
                throw new ArgumentNullException("callback", "Callback must be set");
            }

            // A datum that is not a Datum<T>, including a null one, is dropped silently instead of
            // reaching the callback.
            Action<Datum, UpdatedDataSet> callbackIntermediary_AA00 = delegate(Datum d, UpdatedDataSet set)
            {
                Datum<T> typedData = d as Datum<T>;
                if (typedData.IsNotNull())
                {
                    callback.Invoke(typedData, set);
                }
            };

            SingleSync syncItem = new SingleSync(syncSource, callbackIntermediary_AA00);
            return syncItem;
        }
        #endregion Create

        void ISyncUpdater.PerformSync_AA00(UpdatedDataSet set)
        {
            UpdateInfo info;
            // Only called for sets that contain the source; a miss is logged as an error rather
            // than thrown so other updaters still run.
            if (!set.TryGetValue(m_syncSource_AA00r, out info))
            {
                Result warning = new Result("SingleSync got update it shouldn't have.");
                CentralManager.s_logger_99r.Error(warning);
                return;
            }
            else
            {
                m_callbackIntermediary_AA00r(info.Data, set);
            }
        }
    }
}
