/*
 * Wraps the reference or feedback limits of a drive as read-only changing data of type Int32Float.
 * Every conversion goes to the current DsiReferenceFeedback snapshot held by the manager's
 * ReferenceFeedback item. A flag fixed at construction picks that snapshot's reference or feedback
 * method in every member. Reads come from that shared item's read source, so this value has no
 * read source of its own. Minimum and Maximum convert the configured limit fields, while GetData
 * and TryGetData convert values that callers supply.
 */
using System;
using LORLEVEX.Utilities;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DSI.ControlIo
{
    internal class ReferenceFeedbackInternalLimit : BasicChangingData<Int32Float, IDsiControlIoClass>, IStdDriveRefFdbkDataValue<Int32Float>
    {
        private string m_description;
        private IStdDriveRefFdbkItem m_owner;
        private bool m_isReference;

        /// <summary>
        /// The owner's Manager must be an IDsiControlIoClass; the explicit cast passed to the base
        /// throws InvalidCastException for any other type.
        /// </summary>
        public ReferenceFeedbackInternalLimit(IStdDriveRefFdbkItem owner, string pathID, string description)
            : base((IDsiControlIoClass)owner.Manager, pathID)
        {
            m_owner = owner;
            m_description = description;
            // True when the owner is a reference item, so its conversions take the reference branch.
            m_isReference = owner is IStdDriveReferenceItem;
        }

        /// <summary>
        /// The getter forwards to the ReferenceFeedback item, and the setter always throws, so
        /// callers cannot point this value at another source.
        /// </summary>
        public override IReadable ReadSource
        {
            get { return Manager.ReferenceFeedback.ReadSource; }
            set { throw new NotSupportedException("read source is from this.Manager.ReferenceFeedback"); }
        }

        /// <summary>
        /// Data.Value is read afresh on each call, so a conversion always uses the snapshot current
        /// at that moment.
        /// </summary>
        public override Datum<Int32Float> GetData(Int32Float value, DateTime utcTimeStamp)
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

        public override Datum<Int32Float> Default
        {
            // Default is the zero Int32Float, converted with a DateTime.MinValue time stamp like
            // any other value.
            get { return GetData(default(Int32Float), DateTime.MinValue); }
        }

        public IStdDriveRefFdbkItem Item { get { return m_owner; } }

        IStdDriveControlIoClass IStdDriveRefFdbkDataValue<Int32Float>.Manager { get { return Manager; } }

        public DatumVariantType DataUsage
        {
            get { return DatumVariantType.Double; }
        }

        public Datum Minimum
        {
            get
            {
                // A reference owner gets ReferenceLimitMin and a feedback owner gets
                // FeedbackLimitMin, each converted by the method of the same kind; Maximum follows
                // the same pattern with the Max fields.
                DsiReferenceFeedback fdbk = Manager.ReferenceFeedback.Data.Value;
                if(m_isReference)
                {
                    return fdbk.GetReferenceData(fdbk.ReferenceLimitMin, DateTime.MinValue);
                }
                else
                {
                    return fdbk.GetFeedbackData(fdbk.FeedbackLimitMin, DateTime.MinValue);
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
                    return fdbk.GetReferenceData(fdbk.ReferenceLimitMax, DateTime.MinValue);
                }
                else
                {
                    return fdbk.GetFeedbackData(fdbk.FeedbackLimitMax, DateTime.MinValue);
                }
            }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            DsiReferenceFeedback fdbk = Manager.ReferenceFeedback.Data.Value;
            if(m_isReference)
            {
                data = fdbk.GetReferenceData(trendValue, utcTimeStamp);
            }
            else
            {
                data = fdbk.GetFeedbackData(trendValue, utcTimeStamp);
            }
            // No failure is reported from this path; the result is success on every call.
            return Result.GetSuccessResult();
        }
    }
}
