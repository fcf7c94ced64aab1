using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.ControlIo
{
    /// <summary>
    /// This implements the internal limit as an I6 value.
    /// </summary>
    internal class ReferenceFeedbackInternalLimit : BasicChangingData<Int32Float, IDpiControlIoClass>, IStdDriveRefFdbkDataValue<Int32Float>
    {
        /// <summary>
        /// The value's description
        /// </summary>
        private string m_description;

        /// <summary>
        /// The owner
        /// </summary>
        private IStdDriveRefFdbkItem m_owner;

        /// <summary>
        /// If this is a reference limit or a feedback limit: True is reference, false is feedback
        /// </summary>
        private bool m_isReference;

        /// <summary>
        /// Create
        /// </summary>
        /// <param name="owner">The owner, used to get the reference or feedback data</param>
        /// <param name="pathID">The data value's path id</param>
        /// <param name="description">The description for this value</param>
        public ReferenceFeedbackInternalLimit(IStdDriveRefFdbkItem owner, string pathID, string description)
            : base((IDpiControlIoClass)owner.Manager, pathID)
        {
            this.m_owner = owner;
            this.m_description = description;
            // True only when the owner is a reference item, so its members take the reference branch.
            this.m_isReference = owner is IStdDriveReferenceItem;
        }

        /// <summary>
        /// The read source is ReferenceFeedback
        /// </summary>
        public override IReadable ReadSource
        {
            // Limits come from the ReferenceFeedback object, not from Node.StatusFeedback.
            get { return Manager.ReferenceFeedback.ReadSource; }
            set { throw new NotSupportedException("read source is from this.Manager.ReferenceFeedback"); }
        }

        /// <summary>
        /// Get a datum from a value
        /// </summary>
        /// <param name="value">The value of the datum</param>
        /// <param name="utcTimeStamp">The time stamp to attach to the datum</param>
        /// <returns>Returns a datum created from the values</returns>
        public override Datum<Int32Float> GetData(Int32Float value, DateTime utcTimeStamp)
        {
            // Reference and feedback values can have different internal types and scaling, so the
            // matching converter is chosen.
            if (m_isReference)
            {
                return Manager.ReferenceFeedback.Data.Value.GetReferenceData(value, utcTimeStamp);
            }
            return Manager.ReferenceFeedback.Data.Value.GetFeedbackData(value, utcTimeStamp);
        }

        /// <summary>
        /// Get a description
        /// </summary>
        public override string Description { get { return m_description; } }

        /// <summary>
        /// Get the default scaling value and its description
        /// </summary>
        public override Datum<Int32Float> Default { get { return GetData(new Int32Float(), DateTime.MinValue); } }

        /// <summary>
        /// Return the limit's owner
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
                var reference = this.Manager.ReferenceFeedback.Data.Value;
                // Item1 is the stored parameter type and Item2 marks an unsigned integer.
                Tuple<DpiParameterType, bool> parameterType;
                if (m_isReference)
                {
                    parameterType = reference.ReferenceInternalParameterType;
                }
                else
                {
                    parameterType = reference.FeedbackInternalParameterType;
                }
                
                // A Single parameter reports Double whatever Item2 holds.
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
            get 
            { 
                var reference = this.Manager.ReferenceFeedback.Data.Value;
                if(m_isReference)
                {
                    // The limit is given DateTime.MinValue as it is not a timed sample.
                    return reference.GetReferenceData(reference.ReferenceLimitMin, DateTime.MinValue);
                }
                return reference.GetFeedbackData(reference.FeedbackLimitMin, DateTime.MinValue);
            }
        }

        /// <summary>
        /// Get the maximum value for this drive.
        /// </summary>
        public Datum Maximum
        {
            get 
            {
                var reference = this.Manager.ReferenceFeedback.Data.Value;
                if (m_isReference)
                {
                    return reference.GetReferenceData(reference.ReferenceLimitMax, DateTime.MinValue);
                }
                return reference.GetFeedbackData(reference.FeedbackLimitMax, DateTime.MinValue);
            }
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
            // The trend value is passed unconverted to the chosen converter and the result is
            // always success.
            if (m_isReference)
            {
                data = reference.GetReferenceData(trendValue, utcTimeStamp);
            }
            else
            {
                data = reference.GetFeedbackData(trendValue, utcTimeStamp);
            }
            return Result.GetSuccessResult();
        }
    }

    /// <summary>
    /// This implements the scaled limit as a double value.
    /// </summary>
    internal class ReferenceFeedbackScaledLimit : BasicChangingData<double, IDpiControlIoClass>, IStdDriveRefFdbkDataValue<double>
    {
        /// <summary>
        /// The value's description
        /// </summary>
        private string m_description;

        /// <summary>
        /// The owner
        /// </summary>
        private IStdDriveRefFdbkItem m_owner;

        /// <summary>
        /// If this is a reference limit or a feedback limit: True is reference, false is feedback
        /// </summary>
        private bool m_isReference;

        /// <summary>
        /// Create
        /// </summary>
        /// <param name="owner">The owner, used to get the reference or feedback data</param>
        /// <param name="pathID">The data value's path id</param>
        /// <param name="description">The description for this value</param>
        public ReferenceFeedbackScaledLimit(IStdDriveRefFdbkItem owner, string pathID, string description)
            : base((IDpiControlIoClass)owner.Manager, pathID)
        {
            this.m_owner = owner;
            this.m_description = description;
            // True only when the owner is a reference item, so its members take the reference branch.
            this.m_isReference = owner is IStdDriveReferenceItem;
        }

        /// <summary>
        /// The read source is ReferenceFeedback
        /// </summary>
        public override IReadable ReadSource
        {
            get { return Manager.ReferenceFeedback.ReadSource; }
            set { throw new NotSupportedException("read source is from this.Manager.ReferenceFeedback"); }
        }

        /// <summary>
        /// Get a datum from a value
        /// </summary>
        /// <param name="value">The value of the datum</param>
        /// <param name="utcTimeStamp">The time stamp to attach to the datum</param>
        /// <returns>Returns a datum created from the values</returns>
        public override Datum<double> GetData(double value, DateTime utcTimeStamp)
        {
            if (m_isReference)
            {
                return Manager.ReferenceFeedback.Data.Value.GetReferenceData(value, utcTimeStamp);
            }
            return Manager.ReferenceFeedback.Data.Value.GetFeedbackData(value, utcTimeStamp);
        }

        /// <summary>
        /// Get a description
        /// </summary>
        public override string Description { get { return m_description; } }

        /// <summary>
        /// Get the default scaling value and its description
        /// </summary>
        public override Datum<double> Default { get { return GetData(0, DateTime.MinValue); } }

        /// <summary>
        /// Return the limit's owner
        /// </summary>
        public IStdDriveRefFdbkItem Item { get { return m_owner as IStdDriveReferenceItem; } }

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
            get
            {
                var reference = this.Manager.ReferenceFeedback.Data.Value;
                if (m_isReference)
                {
                    // The scaled range is the full Single range widened to double, not derived
                    // from the drive's internal limits.
                    return reference.GetReferenceData((double)Single.MinValue, DateTime.MinValue);
                }
                return reference.GetFeedbackData((double)Single.MinValue, DateTime.MinValue);
            }
        }

        /// <summary>
        /// Get the maximum value for this drive.
        /// </summary>
        public Datum Maximum
        {
            get
            {
                var reference = this.Manager.ReferenceFeedback.Data.Value;
                if (m_isReference)
                {
                    // Uses Single.MaxValue for the same reason as Minimum, so any value a Single
                    // can carry falls inside the range.
                    return reference.GetReferenceData((double)Single.MaxValue, DateTime.MinValue);
                }
                return reference.GetFeedbackData((double)Single.MaxValue, DateTime.MinValue);
            }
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
            if (m_isReference)
            {
                // Only the Double view of the trend value is used, matching DataUsage.
                data = reference.GetReferenceData(trendValue.Double, utcTimeStamp);
            }
            else
            {
                data = reference.GetFeedbackData(trendValue.Double, utcTimeStamp);
            }
            return Result.GetSuccessResult();
        }
    }

    /// <summary>
    /// This implements a reference or feedback value as a string.
    /// </summary>
    internal class ReferenceFeedbackStringValue : BasicChangingData<string, IStdDriveControlIoClass>, IStdDriveRefFdbkDataValue<string>
    {
        /// <summary>
        /// The value's description
        /// </summary>
        private string m_description;

        /// <summary>
        /// The owner
        /// </summary>
        private IStdDriveRefFdbkItem m_owner;

        /// <summary>
        /// Create
        /// </summary>
        /// <param name="owner">The owner, used to get the reference or feedback data</param>
        /// <param name="pathID">The data value's path id</param>
        /// <param name="description">The description for this value</param>
        public ReferenceFeedbackStringValue(IStdDriveRefFdbkItem owner, string pathID, string description)
            : base(owner.Manager, pathID)
        {
            // This class uses the general control IO manager, so ReadSource must cast to reach
            // ReferenceFeedback.
            this.m_owner = owner;
            this.m_description = description;
        }

        /// <summary>
        /// The read source is ReferenceFeedback
        /// </summary>
        public override IReadable ReadSource
        {
            // The cast throws InvalidCastException if the manager is not a DPI control IO class.
            get { return ((IDpiControlIoClass)Manager).ReferenceFeedback.ReadSource; }
            set { throw new NotSupportedException("read source is from this.Manager.ReferenceFeedback"); }
        }

        /// <summary>
        /// Get a datum from a value
        /// </summary>
        /// <param name="value">The value of the datum</param>
        /// <param name="utcTimeStamp">The time stamp to attach to the datum</param>
        /// <returns>Returns a datum created from the values</returns>
        public override Datum<string> GetData(string value, DateTime utcTimeStamp)
        {
            // The string serves as both value and displayed text, with no scaling applied.
            return new Datum<string>(value, value, utcTimeStamp);
        }

        /// <summary>
        /// Get a description
        /// </summary>
        public override string Description { get { return m_description; } }

        /// <summary>
        /// Get the default scaling value and its description
        /// </summary>
        public override Datum<string> Default { get { return GetData(String.Empty, DateTime.MinValue); } }

        /// <summary>
        /// Return the limit's owner
        /// </summary>
        public IStdDriveRefFdbkItem Item { get { return m_owner as IStdDriveReferenceItem; } }

        /// <summary>
        /// The parameter values data usage.
        /// </summary>
        public DatumVariantType DataUsage { get { return DatumVariantType.StringOnly; } }

        /// <summary>
        /// Get the minimum value for this drive.
        /// </summary>
        public Datum Minimum 
        { 
            get 
            { 
                // A string has no range, so the minimum is an empty string.
                return GetData(String.Empty, DateTime.MinValue);
            }
        }

        /// <summary>
        /// Get the maximum value for this drive.
        /// </summary>
        public Datum Maximum 
        { 
            get 
            { 
                // Same as Minimum: an empty string stands for no range.
                return GetData(String.Empty, DateTime.MinValue);
            }  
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
            // Text values cannot be built from a trend value, so this always throws.
            throw new NotSupportedException();
        }
    }
}
