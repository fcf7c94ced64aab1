using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.ControlIo
{
    /// <summary>
    /// The value in the current interal output units of the drive's active feedback scaling.
    /// </summary>
    internal class FeedbackInternalValue : BasicChangingData<Int32Float, IDpiControlIoClass>, IStdDriveRefFdbkDataValue<Int32Float>
    {
        /// <summary>
        /// The path name suffix, "InternalValue"
        /// </summary>
        public const string PathNameSuffix = "InternalValue";

        /// <summary>
        /// The common object for the feedback scaling parameters and values, also has ScaledValue
        /// </summary>
        private IStdDriveRefFdbkItem m_owner;

        /// <summary>
        /// Used to synchronize updates to Node.StatusFeedback.Feedback and this.InternalValue
        /// </summary>
        private SingleSync m_sync;

        /// <summary>
        /// Create with reference to owner providing new scaling parameter values, a read method, and a (possibly) updated value.
        /// </summary>
        /// <param name="owner">The owner object providing the new scaling parameter instances, read method, and updated value.</param>
        /// <param name="pathIdPrefix">The path id prefix such as Feedback.InternalValue.</param>
        public FeedbackInternalValue(IStdDriveRefFdbkItem owner, string pathIdPrefix)
            : base((IDpiControlIoClass)owner.Manager, pathIdPrefix + FeedbackInternalValue.PathNameSuffix)
        {
            // The owner supplies the ScaledValue that SetData keeps in step with this value.
            m_owner = owner;
            // Registers StatusFeedbackUpdated so every new Node.StatusFeedback datum is pushed
            // into this value; the sync object is kept for the life of this instance.
            m_sync = SingleSync.Create<LORLEVEX.Model.DPI.Node.StatusFeedback>(Manager.Node.StatusFeedback, StatusFeedbackUpdated);
        }

        /// <summary>
        /// The read source is Node.StatusFeedback.
        /// </summary>
        public override IReadable ReadSource
        {
            // This value is never read on its own; reading Node.StatusFeedback refreshes it
            // through the sync callback.
            get { return Manager.Node.StatusFeedback.ReadSource; }
            // The read source is fixed by the node, so assigning one is rejected rather than
            // ignored.
            set { throw new NotSupportedException("read source is from this.Manager.Node.StatusFeedback"); }
        }

        /// <summary>
        /// Get a datum from a value in internal DPI feedback units.
        /// </summary>
        /// <param name="value">The value in internal DPI feedback units.</param>
        /// <param name="utcTimeStamp">The UTC time stamp to attach to the returned datum.</param>
        /// <returns>Returns a datum from a value in internal DPI feedback units.</returns>
        public override Datum<Int32Float> GetData(Int32Float value, DateTime utcTimeStamp)
        {
            // Formatting depends on the drive's current feedback scaling, so the datum is built by
            // the shared ReferenceFeedback object each time rather than cached here.
            return Manager.ReferenceFeedback.Data.Value.GetFeedbackData(value, utcTimeStamp);
        }

        /// <summary>
        /// Get a description
        /// </summary>
        public override string Description { get { return Properties.Resources.Desc_FdbkInternalVal; } }

        /// <summary>
        /// Get the default value and its description
        /// </summary>
        public override Datum<Int32Float> Default { get { return GetData(new Int32Float(), DateTime.MinValue); } }

        /// <summary>
        /// Interface method for the shared representation of the parameters.
        /// </summary>
        public IStdDriveRefFdbkItem Item { get { return m_owner; } }

        /// <summary>
        /// Interface member for the manager.
        /// </summary>
        IStdDriveControlIoClass IStdDriveRefFdbkDataValue<Int32Float>.Manager { get { return Manager; } }

        /// <summary>
        /// The parameter values data usage.
        /// </summary>
        public DatumVariantType DataUsage 
        {
            get
            {
                // Item1 is the parameter's stored type and Item2 marks an unsigned integer; a
                // Single parameter reports Double whatever Item2 holds.
                var parameterType = this.Manager.ReferenceFeedback.Data.Value.FeedbackInternalParameterType;
                if (parameterType.Item1 == BasicParameters.DpiParameterType.Single) { return DatumVariantType.Double; }
                if (parameterType.Item2) { return DatumVariantType.UInt_64; }
                return DatumVariantType.Int_64;
            }
        }

        /// <summary>
        /// Get the minimum value for this drive.
        /// </summary>
        public Datum Minimum
        {
            // The limit is formatted with DateTime.MinValue because it describes the drive, not a
            // sample taken at a particular time.
            get { var reference = this.Manager.ReferenceFeedback.Data.Value; return reference.GetFeedbackData(reference.FeedbackMinimum, DateTime.MinValue); }
        }

        /// <summary>
        /// Get the maximum value for this drive.
        /// </summary>
        public Datum Maximum
        {
            get { var reference = this.Manager.ReferenceFeedback.Data.Value; return reference.GetFeedbackData(reference.FeedbackMaximum, DateTime.MinValue); }
        }

        /// <summary>
        /// 	Try to create a datum from a generic value. The generic value must be a basic
        ///     DatumVariantType, such as Double, not ArrayDouble.
        /// </summary>
        /// <param name="trendValue">The generic value to use to create the datum.</param>
        /// <param name="utcTimeStamp">The UTC time stamp to attach to the created datum.</param>
        /// <param name="data">The newly created datum.</param>
        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // The trend value is handed over unconverted; the shared scaling object decides how to
            // read it, and the result is always reported as success.
            var reference = this.Manager.ReferenceFeedback.Data.Value;
            data = reference.GetFeedbackData(trendValue, utcTimeStamp);
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Set the data making sure that the scaled data is updated.
        /// </summary>
        /// <param name="data">The new data.</param>
        /// <param name="updater">The updated data object.</param>
        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            // The cast throws if a datum of another type is passed, before the base value is
            // changed.
            var newData = (Datum<Int32Float>)data;
            // The base value is stored first so that the scaled value is derived from data already
            // in place.
            bool change = base.SetData(data, updater);

            // Need to update the scaled value.
            if (updater.HasBeenUpdatedLess(m_owner.ScaledValue, this))
            {
                // Guarded by HasBeenUpdatedLess so that a scaled value already updated later in
                // this same update set is not overwritten with an older conversion.
                m_owner.ScaledValue.SetData(Manager.ReferenceFeedback.Data.Value. GetFeedbackScaled(newData), updater);
            }

            // Reports only whether this internal value changed; a change in the scaled value is
            // not reflected here.
            return change;
        }

        /// <summary>
        /// Called when Node.StatusFeedback is updated.
        /// </summary>
        /// <param name="data">The updated value.</param>
        /// <param name="updater">The updated data object.</param>
        private void StatusFeedbackUpdated(Datum<LORLEVEX.Model.DPI.Node.StatusFeedback> data, UpdatedDataSet updater)
        {
            // Don't update if we were changed after the source.
            if (updater.HasBeenUpdatedLess(this, Manager.Node.StatusFeedback))
            {
                // The raw feedback word is placed in the UInt32 view of Int32Float, leaving
                // GetData and the scaling object to interpret its bits as signed, unsigned or
                // single.
                this.SetData(GetData(new Int32Float() { UInt32 = data.Value.Feedback }, data.UtcTimeStamp), updater);
            }
        }
    }
}
