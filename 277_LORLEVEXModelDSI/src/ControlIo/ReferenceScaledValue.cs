/*
 * Presents a control reference item's Int32Float internal value as a scaled double. Every
 * conversion goes through the manager's current reference feedback data, so the default, minimum,
 * maximum and parsed values follow its configuration at each access. Setting scaled data also
 * pushes the converted internal value to the owning item, and writing is available only when the
 * node's command reference has a write source.
 */
using System;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.DSI.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.ControlIo
{
    class ReferenceScaledValue : BasicChangingData<double, IDsiControlIoClass>,
        IStdDriveReferenceValue<double>
    {
        public const string PathNameSuffix = "ScaledValue";
        IStdDriveReferenceItem m_owner;

        /// <summary>
        /// The owner's manager must be an IDsiControlIoClass, or the base constructor call throws
        /// on the cast; the path id is the prefix followed by "ScaledValue".
        /// </summary>
        public ReferenceScaledValue(IStdDriveReferenceItem owner, string pathIdPrefix)
            : base((IDsiControlIoClass)owner.Manager, pathIdPrefix + PathNameSuffix)
        {
            m_owner = owner;
            // Without a command reference write source, WriteSource stays null.
            if (Manager.Node.CommandReference.WriteSource.IsNotNull())
            {
                WriteSource = new ScaledReferenceControlAdapter(Manager, Manager.Node.CommandReference);
            }
        }

        public override Datum<double> GetData(double value, DateTime utcTimeStamp)
        {
            return Manager.ReferenceFeedback.Data.Value.GetReferenceData(value, utcTimeStamp);
        }

        public override string Description
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return Resources.Desc_ReferenceScaledValue; }
        }

        public override Datum<double> Default
        {
            get 
            {

                // The default is built from the reference preload used as a raw Int32, turned into
                // a datum by the owner's internal value, then scaled.
                var enumDatum = m_owner.InternalValue.GetData(new Int32Float { Int32 = Manager.ReferenceFeedback.Data.Value.ReferencePreload }, DateTime.MinValue);

                return Manager.ReferenceFeedback.Data.Value.GetReferenceScaled(enumDatum);
            }
        }

        #region IScaledData Members

        public ValidateResponse<double> TryGetValue(string valueString)
        {
            Datum<double> outValue;
            var self = Manager.ReferenceFeedback.Data.Value;
            var result = self.TryGetReferenceData(valueString, DateTime.MinValue, out outValue);
            // A failed parse still returns a response, with 0 as the value and the failing result.
            return new ValidateResponse<double>(outValue != null ? outValue.Value : 0, result);
        }

        #endregion

        #region IStdDriveReferenceValue Members

        public IWritable<double> WriteSource { get; private set; }
        #endregion

        public Result CanWrite
        {
            get
            {
                // Writing is refused unless this node is controlling the drive; after that the
                // manager decides.
                if (!Manager.Node.Control.IsControlling)
                {
                    return new Result("Cannot write unless currently controlling the drive");
                }
                return Manager.CanWrite(this);
            }
        }

        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            var scaledData = (Datum<double>)data;
            // The scaled value is stored first, and the base result is what the caller receives.
            var newData = base.SetData(data, updater);

            //test for changed independently, because compound value loads need the data to
            if (updater.HasBeenUpdatedLess(m_owner.InternalValue, this))
            {
                Datum<Int32Float> datum;
                if (Manager.ReferenceFeedback.Data.Value.TryGetReferenceInternal(scaledData, out datum).IsSuccess())
                {
                    m_owner.InternalValue.SetData(datum, updater);
                }
            }

            return newData;
        }

        #region IScaledData Members


        public ValidateResponse<double> Validate(double value)
        {

            // Bounds are checked against Minimum and Maximum computed at this moment, and only an
            // in-range value reaches the manager-level validation.
            if (value < ((Datum<double>)Minimum).Value)
            {
                return new ValidateResponse<double>(value, new Result("value is beyond min", DescriptionHelper.InvalidValueHeader(this), String.Format(CultureInfo.CurrentCulture, Resources.BeyondMin, value, Minimum.String)));
            }
            if (value > ((Datum<double>)Maximum).Value)
            {
                return new ValidateResponse<double>(value, new Result("value is beyond max", DescriptionHelper.InvalidValueHeader(this), String.Format(CultureInfo.CurrentCulture, Resources.BeyondMax, value, Maximum.String)));
            }

            return ModelExtensions.Validate(Manager, this, value);
        }

        #endregion

        public IStdDriveRefFdbkItem Item
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return m_owner;
            }
        }

        IStdDriveControlIoClass IStdDriveRefFdbkDataValue<double>.Manager
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get
            {
                return Manager;
            }
        }

        public DatumVariantType DataUsage
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return DatumVariantType.None; }
        }

        public Datum Minimum
        {
            get 
            {
                var refFeedback = Manager.ReferenceFeedback.Data.Value;

                // The raw ReferenceMinimum takes the same path as the default: raw integer,
                // reference datum, scaled datum.
                var enumData = refFeedback.GetReferenceData(
                    new Int32Float { Int32 = refFeedback.ReferenceMinimum}, 
                    DateTime.MinValue);

                var  mi = refFeedback.GetReferenceScaled(enumData);
                return mi;
            }
        }
        public Datum Maximum
        {
            get 
            {
                var refFeedback = Manager.ReferenceFeedback.Data.Value;

                // Maximum is derived the same way from ReferenceMaximum.
                var enumData  = refFeedback.GetReferenceData(
                    new Int32Float { Int32 = refFeedback.ReferenceMaximum}, 
                    DateTime.MinValue);

                var  mi = refFeedback.GetReferenceScaled(enumData);
                return mi;
            }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // Trend values are read as doubles and always reported as success.
            data = GetData(trendValue.Double, utcTimeStamp);
            return Result.GetSuccessResult();
        }

    }
}
