using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;

namespace LORLEVEX.Model.DPI.BasicParameters
{
    internal class ItemAnyData : BasicChangingData<uint, IDpiBasicParametersClass>, IItemAnyData
    {
        /// <summary>
        /// this is something like "Not Used"
        /// </summary>
        private string m_description;

        /// <summary>
        /// the parameter this data is part of
        /// </summary>
        private IDpiBasicParameterItem m_owner;

        /// <summary>
        /// a counter of the updates that changed the value
        /// </summary>
        private int m_updateCount;

        /// <summary>
        /// Gets the parameter item that holds this variable.
        /// </summary>
        /// <value>The parameter item.</value>
        public IDpiBasicParameterItem ParameterItem
        {
            [DebuggerStepThrough]
            get { return m_owner; }
        }

        #region Constructor

        /// <summary>
        /// used to create the structure to hold the signal data
        /// </summary>
        /// <param name="owner">the parent</param>
        /// <param name="pathID"> An identifier for this valid only on the module of change.</param>
        /// <param name="description"> The description of the data.</param>
        public ItemAnyData(IDpiBasicParameterItem owner, string pathID, string description)
            : base(owner.Manager, pathID)
        {
            m_owner = owner;
            m_description = description;
        }
        #endregion

        #region IDataSource Members
        /// <summary>
        /// Description of this data source
        /// </summary>
        public override string Description
        {
            [DebuggerStepThrough]
            get
            {
                return m_description;
            }
        }
        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="utcTimeStamp">The UTC time stamp.</param>
        /// <returns>This converts a uint into a datum</returns>
        public override Datum<uint> GetData(uint value, DateTime utcTimeStamp)
        {
            return new Datum<uint>(value, value.ToString(CultureInfo.CurrentCulture), utcTimeStamp);
        }
        /// <summary>
        /// Gives the default for the data source
        /// </summary>
        public override Datum<uint> Default
        {
            // With no updates yet, the count is 0.
            get { return GetData(0, DateTime.MinValue); }
        }
        #endregion

        /// <summary>
        /// This gets called when there is new data from the drive for this signal
        /// </summary>
        /// <param name="changed">If true, the value changed</param>
        /// <param name="utcTimeStamp">the time of the system when the drive reports the "changed" value</param>
        /// <param name="updater">The dataset between items that can update each other.</param>
        /// <remarks>
        /// This is required to increment count.
        /// </remarks>
        public void InstanceValueUpdated(bool changed, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            // The lock makes reading the count and storing it one step, so concurrent updates are
            // not stored out of order.
            lock (SyncRoot)
            {
                Datum current;
                if (changed)
                {
                    // The counter counts only changes. Interlocked.Increment wraps from
                    // int.MaxValue to int.MinValue, and the unchecked cast turns that into
                    // 2147483648. The count therefore keeps rising as a uint and reaches 0 again
                    // only after uint.MaxValue.
                    uint latestCount = unchecked((uint)Interlocked.Increment(ref m_updateCount));
                    current = GetData(latestCount, utcTimeStamp);
                }
                else
                {
                    // An unchanged value only gets a new timestamp, and the count stays the same.
                    current = Data.ChangeTime(utcTimeStamp);
                }
                SetData(current, updater);
            }
        }
    }
}
