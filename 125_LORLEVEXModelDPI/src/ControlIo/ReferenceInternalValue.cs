/*
 * Holds the drive reference in its internal Int32Float form. The reference feedback info's
 * parameter type decides whether those bits are read as float, signed or unsigned. The value is
 * kept in step with two others: the node's CommandReference, which carries the value's UInt32 bits
 * next to the command, and the owner item's ScaledValue, converted through GetReferenceScaled.
 * SetData pushes changes to both, and a SingleSync subscription pulls command reference changes
 * back in. Before each propagation the shared UpdatedDataSet is checked with HasBeenUpdatedLess,
 * and only if it allows does the update pass on.
 */
using System;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Node;

namespace LORLEVEX.Model.DPI.ControlIo
{
    class ReferenceInternalValue : BasicChangingData<Int32Float, IDpiControlIoClass>, IStdDriveReferenceValue<Int32Float>
    {
        public const string PathNameSuffix = "InternalValue";
        readonly IStdDriveReferenceItem m_owner;
        /// <summary>
        /// Created in the constructor to call CommandReferenceUpdated whenever the command
        /// reference changes, and held for this object's lifetime.
        /// </summary>
        SingleSync m_sync;

        public ReferenceInternalValue(IStdDriveReferenceItem owner, String pathIdPrefix) : base((IDpiControlIoClass)owner.Manager, pathIdPrefix + PathNameSuffix)
        {
            m_owner = owner;
            m_sync = Core.SingleSync.Create(Manager.Node.CommandReference, CommandReferenceUpdated);

            // Writing is offered only when the command reference has its own write source.
            // Otherwise WriteSource stays null.
            if (Manager.Node.CommandReference.WriteSource != null)
                WriteSource = new InternalReferenceControlAdapter(Manager.Node.CommandReference);
        }
        public override Datum<Int32Float> GetData(Int32Float value, DateTime utcTimeStamp)
        {
            return Manager.ReferenceFeedback.Data.Value.GetReferenceData(value, utcTimeStamp);
        }
        public override String Description { get { return Properties.Resources.Desc_ReferenceInternalValue; } }
        /// <summary>
        /// The preload value from the feedback info, with no timestamp, serves as the default.
        /// </summary>
        public override Datum<Int32Float> Default { get { return GetData(Manager.ReferenceFeedback.Data.Value.ReferencePreload, DateTime.MinValue); } }
        public IStdDriveRefFdbkItem Item { get { return m_owner; } }
        IStdDriveControlIoClass IStdDriveRefFdbkDataValue<Int32Float>.Manager { get { return Manager; } }
        /// <summary>
        /// Maps the internal parameter type to a trend type. Single becomes Double; otherwise Item2
        /// picks Int_64 when true and UInt_64 when false.
        /// </summary>
        public DatumVariantType DataUsage
        {
            get
            {
                Tuple<DpiParameterType, Boolean> p = Manager.ReferenceFeedback.Data.Value.ReferenceInternalParameterType;
                if (p.Item1 == DpiParameterType.Single)
                {
                    return DatumVariantType.Double;
                }
                else if (p.Item2)
                {
                    return DatumVariantType.Int_64;
                }
                else
                {
                    return DatumVariantType.UInt_64;
                }
            }
        }
        public Datum Minimum
        {
            get
            {
                IReferenceFeedbackInfo fInfo = Manager.ReferenceFeedback.Data.Value;
                return fInfo.GetReferenceData(fInfo.ReferenceMinimum, DateTime.MinValue);
            }
        }
        public Datum Maximum
        {
            get
            {
                IReferenceFeedbackInfo fInfo = Manager.ReferenceFeedback.Data.Value;
                return fInfo.GetReferenceData(fInfo.ReferenceMaximum, DateTime.MinValue);
            }
        }
        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            IReferenceFeedbackInfo fInfo = Manager.ReferenceFeedback.Data.Value;
            data = fInfo.GetReferenceData(trendValue, utcTimeStamp);
            return Result.GetSuccessResult();
        }
        public ValidateResponse<Int32Float> TryGetValue(String valueString)
        {
            Datum<Int32Float> value;
            Result result;
            result = Manager.ReferenceFeedback.Data.Value.TryGetReferenceData(valueString, DateTime.MinValue, out value);
            // When parsing yields no datum, a zeroed Int32Float is returned along with the failing
            // result.
            return new ValidateResponse<Int32Float>(value != null ? value.Value : new Int32Float(), result);
        }
        public IWritable<Int32Float> WriteSource { get; private set; }
        public Result CanWrite
        {
            get
            {
                // Control of the drive is checked first, and only then does the manager decide.
                if (!Manager.Node.Control.IsControlling)
                    return new Result("Cannot write unless currently controlling the drive");
                return Manager.CanWrite(this);
            }
        }
        /// <summary>
        /// Compares against the reference limits using the union field chosen by DataUsage, so the
        /// same bits are read as float, Int32 or UInt32. For example, with Int_64 usage and limits
        /// -100 and 100, a value of 150 sets beyondMax to true.
        /// </summary>
        public ValidateResponse<Int32Float> Validate(Int32Float value)
        {
            IReferenceFeedbackInfo fInfo = Manager.ReferenceFeedback.Data.Value;
            Boolean? beyondMax = null;
            switch (DataUsage)
            {
                case DatumVariantType.Double:
                    if (value.Float < fInfo.ReferenceMinimum.Float)
                        beyondMax = false;
                    else if (value.Float > fInfo.ReferenceMaximum.Float)
                        beyondMax = true;
                    break;
                case DatumVariantType.Int_64:
                    if (value.Int32 < fInfo.ReferenceMinimum.Int32)
                        beyondMax = false;
                    else if (value.Int32 > fInfo.ReferenceMaximum.Int32)
                        beyondMax = true;
                    break;
                case DatumVariantType.UInt_64:
                    if (value.UInt32 < fInfo.ReferenceMinimum.UInt32)
                        beyondMax = false;
                    else if (value.UInt32 > fInfo.ReferenceMaximum.UInt32)
                        beyondMax = true;
                    break;
                default:
                    return new ValidateResponse<Int32Float>(value, new Result("Unknown data type"));
            }
            // Null means the value is within the limits, so the manager makes the final check.
            if (beyondMax == null)
                return Manager.Validate(this, value);
            // The limit in the message passes through GetData, so it is shown in the same
            // converted form as the value.
            if (beyondMax == true)
                return new ValidateResponse<Int32Float>(value, new Result("value is beyond max", DescriptionHelper.InvalidValueHeader(this), String.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.BeyondMax, value, GetData(fInfo.ReferenceMaximum, DateTime.MinValue).String)));
            return new ValidateResponse<Int32Float>(value, new Result("value is beyond min", DescriptionHelper.InvalidValueHeader(this), String.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.BeyondMin, value, GetData(fInfo.ReferenceMinimum, DateTime.MinValue).String)));
        }
        public override Boolean SetData(Datum data, UpdatedDataSet updater)
        {
            // This object's SyncRoot is taken before the command reference's SyncRoot, and that
            // nesting order is kept throughout the method.
            lock (SyncRoot)
            {
                Datum<Int32Float> valueData = (Datum<Int32Float>)data;
                Boolean retValue = base.SetData(data, updater);
                lock (Manager.Node.CommandReference.SyncRoot)
                {
                    if (updater.HasBeenUpdatedLess(Manager.Node.CommandReference, this))
                    {
                        // The command is kept and only the reference is replaced, by the raw
                        // UInt32 bits of the new value. A float reference is therefore passed on
                        // as its bit pattern.
                        Manager.Node.CommandReference.SetData(new CommandReference(Manager.Node.CommandReference.Data.Value.Command, valueData.Value.UInt32), data.UtcTimeStamp, updater);
                    }
                }
                // The scaled value is updated after the command reference lock is released, from
                // the datum converted by the feedback info.
                if (updater.HasBeenUpdatedLess(m_owner.ScaledValue, this))
                {
                    m_owner.ScaledValue.SetData(Manager.ReferenceFeedback.Data.Value.GetReferenceScaled(valueData), updater);
                }
                return retValue;
            }
        }
        /// <summary>
        /// Rebuilds an internal datum from the command reference's bits and timestamp, then routes
        /// it through SetData, which may in turn update the scaled value.
        /// </summary>
        void CommandReferenceUpdated(Datum<CommandReference> data, UpdatedDataSet updater)
        {
            if (updater.HasBeenUpdatedLess(this, Manager.Node.CommandReference))
                SetData(GetData(new Int32Float { UInt32 = data.Value.Reference }, data.UtcTimeStamp), updater);
        }
    }
}
