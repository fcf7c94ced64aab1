using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.ControlIo
{
    /// <summary>
    /// The feedback in scaled units.
    /// </summary>
    internal class FeedbackScaledValue : BasicChangingData<double, IDpiControlIoClass>, IStdDriveRefFdbkDataValue<double>
    {
        /// <summary>
        /// The path name suffix, "ScaledValue"
        /// </summary>
        public const string PathNameSuffix = "ScaledValue";

        /// <summary>
        /// The common object for the feedback scaling parameters and values, also has ScaledValue
        /// </summary>
        private IStdDriveRefFdbkItem m_owner;

        /// <summary>
        /// Create with reference to owner providing new scaling parameter values, a read method, and a (possibly) updated value.
        /// </summary>
        /// <param name="owner">The owner object providing the new scaling parameter instances, read method, and updated value.</param>
        /// <param name="pathIdPrefix">The path id prefix such as Feedback.ScaledValue.</param>
        public FeedbackScaledValue(IStdDriveRefFdbkItem owner, string pathIdPrefix)
            : base((IDpiControlIoClass)owner.Manager, pathIdPrefix + FeedbackScaledValue.PathNameSuffix)
        {
            // Stored only to answer Item; this class does not push updates back to the owner.
            m_owner = owner;
        }

        /// <summary>
        /// The read source is Node.StatusFeedback.
        /// </summary>
        public override IReadable ReadSource
        {
            // Shares Node.StatusFeedback as its read source with the internal value, which sets
            // this value after each feedback update.
            get { return Manager.Node.StatusFeedback.ReadSource; }
            // The read source is fixed by the node, so assigning one is rejected.
            set { throw new NotSupportedException("read source is from this.Manager.Node.StatusFeedback"); }
        }

        /// <summary>
        /// Get a datum from a value in scaled units.
        /// </summary>
        /// <param name="value">The value in scaled feedback units.</param>
        /// <param name="utcTimeStamp">The UTC time stamp to attach to the returned datum.</param>
        /// <returns>Returns a datum from a value in scaled feedback units.</returns>
        public override Datum<double> GetData(double value, DateTime utcTimeStamp)
        {
            // Formatting uses the drive's current feedback scaling held by ReferenceFeedback.
            return Manager.ReferenceFeedback.Data.Value.GetFeedbackData(value, utcTimeStamp);
        }

        /// <summary>
        /// Get a description
        /// </summary>
        public override string Description { get { return Properties.Resources.Desc_FdbkScaledVal; } }

        /// <summary>
        /// Get the default value and its description
        /// </summary>
        public override Datum<double> Default { get { return GetData(0, DateTime.MinValue); } }

        /// <summary>
        /// Interface method for the shared representation of the parameters.
        /// </summary>
        public IStdDriveRefFdbkItem Item { get { return m_owner; } }

        /// <summary>
        /// Interface member for the manager.
        /// </summary>
        IStdDriveControlIoClass IStdDriveRefFdbkDataValue<double>.Manager { get { return Manager; } }

        /// <summary>
        /// The parameter values data usage.
        /// </summary>
        public DatumVariantType DataUsage { get { return DatumVariantType.Double; } }

        /// <summary>
        /// Get the minimum value for this drive.
        /// </summary>
        public Datum Minimum
        {
            // The internal minimum is first wrapped as a feedback datum and then converted, so the
            // scaled limit always follows the same scaling as the live value.
            get { var reference = this.Manager.ReferenceFeedback.Data.Value; var internalValue = reference.GetFeedbackData(reference.FeedbackMinimum, DateTime.MinValue); return reference.GetFeedbackScaled(internalValue); }
        }

        /// <summary>
        /// Get the maximum value for this drive.
        /// </summary>
        public Datum Maximum
        {
            // Built the same way as Minimum, from the internal maximum through the current
            // scaling.
            get { var reference = this.Manager.ReferenceFeedback.Data.Value; var internalValue = reference.GetFeedbackData(reference.FeedbackMaximum, DateTime.MinValue); return reference.GetFeedbackScaled(internalValue); }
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
            var reference = this.Manager.ReferenceFeedback.Data.Value;
            // Only the Double view of the trend value is used, matching DataUsage; the result is
            // always success.
            data = reference.GetFeedbackData(trendValue.Double, utcTimeStamp);
            return Result.GetSuccessResult();
        }
    }
}
