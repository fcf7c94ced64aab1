/*
 * Wraps a Double value whose conversions, like those of the Int32Float limit above, all go through
 * the manager's current DsiReferenceFeedback snapshot. A flag set once from the owner's type
 * chooses the reference or feedback conversion in every member. Unlike the Int32Float limit, its
 * bounds are not drive fields. Minimum and Maximum convert the full single-precision range widened
 * to Double. Trend values are read through their Double part before conversion.
 */
using System;
using LORLEVEX.Utilities;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DSI.ControlIo
{
    internal class ReferenceFeedbackScaledLimit : BasicChangingData<Double, IDsiControlIoClass>, IStdDriveRefFdbkDataValue<Double>
    {
        private string m_description;
        private IStdDriveRefFdbkItem m_owner;
        private bool m_isReference;

        /// <summary>
        /// The base constructor casts owner.Manager to IDsiControlIoClass, so any other manager
        /// type throws InvalidCastException here.
        /// </summary>
        public ReferenceFeedbackScaledLimit(IStdDriveRefFdbkItem owner, string pathID, string description)
            : base((IDsiControlIoClass)owner.Manager, pathID)
        {
            m_owner = owner;
            m_description = description;
            // True when the owner is a reference item, so the reference branch is the one taken.
            m_isReference = owner is IStdDriveReferenceItem;
        }

        public override IReadable ReadSource
        {
            get { return Manager.ReferenceFeedback.ReadSource; }
            // The setter always throws; data always comes from the manager's ReferenceFeedback
            // read source.
            set { throw new NotSupportedException("read source is from this.Manager.ReferenceFeedback"); }
        }

        public override Datum<Double> GetData(Double value, DateTime utcTimeStamp)
        {
            if(m_isReference)
            {
                return Manager.ReferenceFeedback.Data.Value.GetReferenceData(value, utcTimeStamp);
            }
            else
            {
                return Manager.ReferenceFeedback.Data.Value.GetFeedbackData(value, utcTimeStamp);
            }
        }

        public override String Description
        {
            get { return m_description; }
        }

        public override Datum<Double> Default
        {
            // Default converts 0.0 with a DateTime.MinValue time stamp.
            get { return GetData(0.0, DateTime.MinValue); }
        }

        public IStdDriveRefFdbkItem Item { get { return m_owner as IStdDriveReferenceItem; } }

        IStdDriveControlIoClass IStdDriveRefFdbkDataValue<Double>.Manager { get { return Manager; } }

        public DatumVariantType DataUsage
        {
            get { return DatumVariantType.Double; }
        }

        public Datum Minimum
        {
            get
            {
                DsiReferenceFeedback fdbk = Manager.ReferenceFeedback.Data.Value;
                if(m_isReference)
                {
                    // Single.MinValue widens exactly to about -3.4028235E+38 as a Double, so this
                    // bound spans every value a float can hold rather than a configured drive
                    // limit.
                    return fdbk.GetReferenceData((Double)Single.MinValue, DateTime.MinValue);
                }
                else
                {
                    return fdbk.GetFeedbackData((Double)Single.MinValue, DateTime.MinValue);
                }
            }
        }

        public Datum Maximum
        {
            get
            {
                DsiReferenceFeedback fdbk = Manager.ReferenceFeedback.Data.Value;
                if(m_isReference)
                {
                    return fdbk.GetReferenceData((Double)Single.MaxValue, DateTime.MinValue);
                }
                else
                {
                    return fdbk.GetFeedbackData((Double)Single.MaxValue, DateTime.MinValue);
                }
            }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            DsiReferenceFeedback fdbk = Manager.ReferenceFeedback.Data.Value;
            if(m_isReference)
            {
                // Only trendValue.Double feeds the conversion; any other part of the variant plays
                // no role.
                data = fdbk.GetReferenceData(trendValue.Double, utcTimeStamp);
            }
            else
            {
                data = fdbk.GetFeedbackData(trendValue.Double, utcTimeStamp);
            }
            // Success is returned on every call; conversion errors are not reported through this
            // result.
            return Result.GetSuccessResult();
        }
    }
}
