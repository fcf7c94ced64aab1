/*
 * Holds one lazily created, timestamped value for a data item owned by a manager, and decides
 * whether the item can be used. The first read of Data builds the value from Default: it is
 * stamped MinValue while connected, so it stays invalid and keeps refreshing, and
 * Datum.EpsilonDateTime while offline. SetData replaces the value under the shared lock and passes
 * the old and new values to an UpdatedDataSet. Subclasses supply Default, Description and the
 * timestamped GetData.
 */
using LORLEVEX.Utilities;
using System;
using LORLEVEX.Utilities.Message;
using System.Diagnostics;

namespace LORLEVEX.Model.Core
{
	public abstract class BasicChangingData<TData, TManager> : IChangingData<TData>, IChangingData where TManager : class, IDataManager
	{
        private Datum<TData> m_data;
        private readonly object m_syncRoot = new object();

        public BasicChangingData(TManager manager, string pathID)
        {
            Manager = manager;
            PathId = pathID;
        }

        public TManager Manager
        {
            get;
            private set;
        }

        #region IChangingData<TData>

        /// <summary>
        /// False with no manager, or with a module manager that reports itself unsupported. While
        /// connected, an item with no ReadSource passes only if it is writable and has a
        /// WriteSource. Offline, the source checks are skipped.
        /// </summary>
        public virtual bool IsSupported
        {
            get
            {
                if (Manager.IsNull())
                    return false;

                IModuleData moduleManager = Manager as IModuleData;
                if (moduleManager.IsNotNull() && !moduleManager.IsSupported)
                    return false;

                if (!Manager.Connection.IsOffline() && ReadSource.IsNull())
                {
                    var writable = this as IWritableData<TData>;

                    if (writable.IsNull())
                        return false;

                    if (writable.WriteSource.IsNull())
                        return false;
                }

                return true;
            }
        }

        public Datum<TData> Data
        {
            get
            {
                // The field is read once outside the lock so that later reads skip locking. The
                // second null check inside the lock stops two first readers from each building a
                // default.
                var currentData = this.m_data;

                if (currentData.IsNull())
                {
                    // Initializes it.
                    lock (this.m_syncRoot)
                    {
                        if (this.m_data.IsNull())
                        {
                            // MinValue will make the object invalid, it will keep refreshing.
                            DateTime utcTimeStamp = DateTime.MinValue;

                            // Connection is offline.
                            if (this.Manager.Connection.IsOffline() == true)
                            {
                                // Use this Epsilon UTC time if there is no any connection.
                                // Epsilon is always valid and should be used to indicate the default value instead of MinValue that indicates this object itself is not valid yet.
                                utcTimeStamp = Datum.EpsilonDateTime;
                            }

                            // ChangeTime re-stamps Default, so the timestamp Default carries is
                            // not what gets stored.
                            this.m_data = this.Default.ChangeTime(utcTimeStamp);
                        }

                        currentData = this.m_data;
                    }
                }

                return currentData;
            }
            protected set
            {
                // SyncRoot is the same object as m_syncRoot. Monitor locks are reentrant, so
                // SetData can call this setter while already holding the lock.
                lock (this.SyncRoot)
                {
                    this.m_data = value;
                }
            }
        }

        #region IChangingData

        IDataManager IChangingData.Manager
        {
            [DebuggerStepThrough] get { return (IDataManager)Manager; }
        }

        Datum IChangingData.Data
        {
            [DebuggerStepThrough] get { return Data; }
        }

        #endregion

        public virtual IReadable ReadSource
        {
            get;
            set;
        }

        public string PathId
        {
            get;
            private set;
        }

        public virtual bool SetData(Datum data, UpdatedDataSet updater)
        {
            lock (this.SyncRoot)
            {
                // Reading Data here may itself create the default, so the update records a
                // non-null old value.
                var oldData = this.Data;

                // A Datum of another type argument throws InvalidCastException before anything is
                // stored. A null casts to null, and the next Data read then builds a fresh
                // default.
                var temp = (Datum<TData>)data;

                // Set data.
                this.Data = temp;
                return updater.AddUpdate<TData>(this, temp, oldData);
            }
        }

        public object SyncRoot
        {
            [DebuggerStepThrough] get { return this.m_syncRoot; }
        }

        public abstract Datum<TData> GetData(TData value, DateTime utcTimeStamp);

        /// <summary>
        /// Wraps a value that was never read from a device (a default or a limit), stamped with
        /// DateTime.MinValue.
        /// </summary>
        public Datum<TData> GetData(TData value)
        {
            return GetData(value, DateTime.MinValue);
        }

        #endregion

        #region IDataInfo

        public abstract string Description { get; }

        #endregion

        /// <summary>
        /// Read only when Data is first built, and again if Data has been set to null.
        /// </summary>
        public abstract Datum<TData> Default
        {
            get;
        }
    }
}
