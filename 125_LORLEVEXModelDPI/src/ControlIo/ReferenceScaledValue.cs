/*
 * Holds the drive reference as a scaled Double that mirrors the owner item's internal Int32Float
 * value. Both directions of conversion go through the reference feedback info: GetReferenceScaled
 * turns internal data into scaled data, and TryGetReferenceInternal turns it back. SetData
 * forwards each change to the internal value when the shared UpdatedDataSet allows it. Limits and
 * the default are found by converting internal values to scaled units, so range checks happen in
 * the same units as the value.
 */
using System;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.DPI.Node;

namespace LORLEVEX.Model.DPI.ControlIo
{
    class ReferenceScaledValue : BasicChangingData<Double, IDpiControlIoClass>, IStdDriveReferenceValue<Double>
    {
        public const string PathNameSuffix = "ScaledValue";
        readonly IStdDriveReferenceItem m_owner;

        public ReferenceScaledValue(IStdDriveReferenceItem owner, String pathIdPrefix) : base((IDpiControlIoClass)owner.Manager, pathIdPrefix + PathNameSuffix)
        {
            m_owner = owner;
            // As with the internal value, a write source exists only when the command reference
            // has one.
            if (Manager.Node.CommandReference.WriteSource != null)
                WriteSource = new ScaledReferenceControlAdapter(Manager, Manager.Node.CommandReference);
        }
        public override Datum<Double> GetData(Double value, DateTime utcTimeStamp)
        {
            return Manager.ReferenceFeedback.Data.Value.GetReferenceData(value, utcTimeStamp);
        }
        public override String Description { get { return Properties.Resources.Desc_ReferenceScaledValue; } }
        public override Datum<Double> Default 
        {
            get 
            {
                // The default is found in two steps: the preload becomes an internal datum through
                // the owner's internal value, and that datum is then scaled.
                Datum<Int32Float> internalDefault = m_owner.InternalValue.GetData(Manager.ReferenceFeedback.Data.Value.ReferencePreload, DateTime.MinValue);
                return Manager.ReferenceFeedback.Data.Value.GetReferenceScaled(internalDefault);
            } 
        }
        public ValidateResponse<Double> TryGetValue(String valueString)
        {
            Datum<Double> value;
            Result result;
            result = Manager.ReferenceFeedback.Data.Value.TryGetReferenceData(valueString, DateTime.MinValue, out value);
            // Zero is returned as the value when parsing yields no datum.
            return new ValidateResponse<Double>(value != null ? value.Value : 0, result);
        }
        public IWritable<Double> WriteSource { get; private set; }
        public Result CanWrite
        {
            get
            {
                if (!Manager.Node.Control.IsControlling)
                    return new Result("Cannot write unless currently controlling the drive");
                return Manager.CanWrite(this);
            }
        }
        /// <summary>
        /// Unlike the internal value, no lock is taken here around the update and its forwarding.
        /// </summary>
        public override Boolean SetData(Datum data, UpdatedDataSet updater)
        {
            Datum<Double> scaledData = (Datum<Double>)data;
            Boolean retValue = base.SetData(data, updater);
            Datum<Int32Float> internalData;
            // The internal value is updated only when the updater allows it and the reverse
            // conversion succeeds. If conversion fails, this value keeps the new data while the
            // internal value stays unchanged.
            if (updater.HasBeenUpdatedLess(m_owner.InternalValue, this) && Manager.ReferenceFeedback.Data.Value.TryGetReferenceInternal(scaledData, out internalData).IsSuccess())
            {
                m_owner.InternalValue.SetData(internalData, updater);
            }
            return retValue;
        }

        public ValidateResponse<Double> Validate(Double value)
        {
            // Minimum and Maximum are the internal limits scaled to Double, so the check runs in
            // scaled units before the manager's own check.
            if (value < ((Datum<Double>)Minimum).Value)
                return new ValidateResponse<Double>(value, new Result("value is beyond min", DescriptionHelper.InvalidValueHeader(this), String.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.BeyondMin, value, Minimum.String)));
            if (value > ((Datum<Double>)Maximum).Value)
                return new ValidateResponse<Double>(value, new Result("value is beyond max", DescriptionHelper.InvalidValueHeader(this), String.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.BeyondMax, value, Maximum.String)));
            return Manager.Validate(this, value);
        }
        public IStdDriveRefFdbkItem Item { get { return m_owner; } }
        IStdDriveControlIoClass IStdDriveRefFdbkDataValue<Double>.Manager { get { return Manager; } }
        public DatumVariantType DataUsage { get { return DatumVariantType.Double; } }
        public Datum Minimum
        {
            get
            {
                // The raw limit first becomes an internal datum and is then scaled. Maximum
                // follows the same path.
                IReferenceFeedbackInfo fInfo = Manager.ReferenceFeedback.Data.Value;
                Datum<Int32Float> intMin = fInfo.GetReferenceData(fInfo.ReferenceMinimum, DateTime.MinValue);
                return fInfo.GetReferenceScaled(intMin);
            }
        }
        public Datum Maximum
        {
            get
            {
                IReferenceFeedbackInfo fInfo = Manager.ReferenceFeedback.Data.Value;
                Datum<Int32Float> intMax = fInfo.GetReferenceData(fInfo.ReferenceMaximum, DateTime.MinValue);
                return fInfo.GetReferenceScaled(intMax);
            }
        }
        /// <summary>
        /// Trend values are read through their Double field, and the result is always success.
        /// </summary>
        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            data = GetData(trendValue.Double, utcTimeStamp);
            return Result.GetSuccessResult();
        }
    }
}
