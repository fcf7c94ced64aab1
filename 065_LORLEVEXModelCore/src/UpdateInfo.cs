using System;
using System.Diagnostics;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core
{
    /// <summary>
    /// Contains the largest amount of data about a CBT model call for the given set of variables.
    /// </summary>
    [DebuggerDisplay("{Data} - {ChangingData}")]
    public class UpdateInfo
    {
        #region Public Fields

        /// <summary>
        /// Detail about the object that changed.
        /// </summary>
        public IChangingData ChangingData { get; private set; }

        /// <summary>
        /// Data results of the CBT command that was performed.
        /// </summary>
        public Datum Data { get; private set; }

        /// <summary>
        /// Data result that was the value before the update 
        /// was performed.
        /// </summary>
        public Datum PreviousData { get; private set; }

        /// <summary>
        /// The amount of times the object has changed since the
        /// last sync event was performed.
        /// </summary>
        public Int32 UpdateCount { get; private set; }

        #endregion // Public Fields

        #region Public Properties
        /// <summary>
        /// Determines if the data was successfully retrieved.
        /// </summary>
        internal Boolean UpdateSuccessful_99 { [DebuggerStepThrough] get { return Data.IsNotNull(); } }
        /// <summary>
        /// Determines if the data was successfully retrieved.
        /// </summary>
        public Boolean UpdateSuccessful { [DebuggerStepThrough] get { return UpdateSuccessful_99; } }
        #endregion // Public Properties

        #region Constructors
        /// <summary>
        /// Constructor for the UpdateInfo object
        /// </summary>
        /// <param name="source">The device that is generating the value</param>
        /// <param name="data">The result of the processing</param>
        /// <param name="previousData">The previous updated value for the object</param>
        public UpdateInfo(IChangingData source, Datum data, Datum previousData)
            : this(source, data, previousData, 1)
        {
        }

        /// <summary>
        /// Constructor for UpdateInfo object including an update count value
        /// </summary>
        /// <param name="source">The device that is generating the value</param>
        /// <param name="data">The result of the processing</param>
        /// <param name="previousData">The previous updated value for the object</param>
        /// <param name="updateCount">the number of updates</param>
        protected internal UpdateInfo(IChangingData source, Datum data, Datum previousData, Int32 updateCount)
        {
            // A real update needs both a source and data; a failure uses the single-argument
            // constructor instead.
            Guard.ArgumentNotNull(source, "source");
            Guard.ArgumentNotNull(data, "data");

            // Counts start at one; zero is reserved for failure records.
            if (updateCount <= 0)
            {
                throw new ArgumentOutOfRangeException("updateCount", "count must be at least one");
            }

            ChangingData = source;
            Data = data;
            PreviousData = previousData;
            UpdateCount = updateCount;
        }

        /// <summary>
        /// Constructor to create an deliberate fail update value.
        /// </summary>
        /// <param name="source">The device that was supposed to update</param>
        protected internal UpdateInfo(IChangingData source)
        {
            // Failure record: null Data makes UpdateSuccessful false, and a count of zero marks it
            // as never updated.
            ChangingData = source;
            Data = null;
            PreviousData = null;
            UpdateCount = 0;
        }
        #endregion // Constructors

        #region Methods
        /// <summary>
        /// Determines if the data has changed.
        /// </summary>
        public virtual Boolean IsDataChanged { get { return !Object.Equals(Data, PreviousData); } }

        /// <summary>
        /// Internal alias so the set calls the virtual check, including overrides.
        /// </summary>
        internal Boolean IsDataChanged_AA00 { get { return IsDataChanged; } }

        #endregion // Methods

        #region Undo, Redo
        /// <summary>
        /// Undo the change by forcing the value to the previous value.
        /// </summary>
        /// <remarks>
        /// This method will only work for settable object.
        /// </remarks>
        /// <param name="updater">The set that collects the resulting updates</param>
        protected internal virtual void Undo(UpdatedDataSet updater)
        {
            // Writes through a new update set, so the undo is itself recorded as a change.
            ChangingData.SetData(PreviousData, updater);
        }

        /// <summary>
        /// Repeats the update.
        /// </summary>
        /// <param name="updater">The set that collects the resulting updates</param>
        protected internal virtual void Redo(UpdatedDataSet updater)
        {
            ChangingData.SetData(Data, updater);
        }

        /// <summary>
        /// Combines this update with the data listed in the <paramref name="newDataInfo"/>
        /// </summary>
        /// <param name="newDataInfo">New data to combine with this update</param>
        protected internal virtual UpdateInfo UpdateData(UpdateInfo newDataInfo)
        {
            if (ChangingData.RefNotEquals(newDataInfo.ChangingData))
            {
                throw new Exception("Cannot modify single update as two different sources");
            }

            // Keeps the earliest previous value and the newest data, so the merge spans the whole
            // set; e.g. 3 to 5 then 5 to 7 gives previous 3, data 7, count 2.
            return new UpdateInfo(ChangingData, newDataInfo.Data, this.PreviousData, UpdateCount + 1);
        }

        /// <summary>
        /// Resets the <see cref="UpdateCount"/> to 1
        /// </summary>
        internal void ResetUpdateCount()
        {
            // Failure records keep a count of zero; only counts above one are lowered.
            if (UpdateCount > 1)
            {
                UpdateCount = 1;
            }
        }
        #endregion Undo, Redo
    }
}
