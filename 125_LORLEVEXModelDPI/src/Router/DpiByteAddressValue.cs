/*
 * Exposes a single-byte network address as a changing byte value that is kept in step with a DPI
 * parameter item. The constructor picks the diagnostic or regular parameter set and looks up the
 * first parameter number. When it is found, Sync_Update is registered so parameter changes flow
 * into this value, and SetData pushes this value's changes back to the parameter. The updater's
 * HasBeenUpdatedLess checks, with their arguments reversed in each direction, keep one change from
 * bouncing back. Without a parameter the value reports unsupported and uses 0 for Default and
 * Minimum and 255 for Maximum.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Utilities;
using System;
using System.Globalization;

namespace LORLEVEX.Model.DPI.Router
{
    class DpiByteAddressValue : BasicChangingData<byte, IStdDriveRouterClass>, IStdDriveByteAddressValue
    {
        /// <summary>
        /// Holds the SingleSync created in the constructor; it stays null when no parameter item
        /// was found.
        /// </summary>
        private SingleSync m_sync;
        /// <summary>
        /// Null when the lookup fails; members that read it check for null first, except
        /// Sync_Update, which is registered only when it is set.
        /// </summary>
        private IDpiBasicParameterItem m_parameterItem;

        private string m_description;


        public IStdDriveParameterItem Parameter { get { return m_parameterItem; } }

        public DpiByteAddressValue(IDpiRouterClass owner,
            string pathID, string description,
            IPAddressParametersData parameterNumber)
            : base(owner, pathID)
        {
            m_description = description;

            IDpiBasicParametersClass basics;
            if (parameterNumber.IsDiagnostic) basics = owner.Owner.Diagnostics;
            else basics = owner.Parameters;

            // Only the first entry of Parameters is looked up; when the key is absent TryGetValue
            // leaves the field null.
            basics.Items.TryGetValue(parameterNumber.Parameters[0], out m_parameterItem);

            if (m_parameterItem.IsNotNull())
            {
                m_sync = SingleSync.Create(m_parameterItem.InternalValue, Sync_Update);

                // A writer is attached only when the parameter's internal value has a write
                // source, and the same proxy object also serves as ReadSource.
                if (m_parameterItem.InternalValue.WriteSource.IsNotNull())
                {
                    WriteSource = new DpiSingleByteAddressValueProxyWriter(this);
                    ReadSource = (IReadable)WriteSource;
                }
            }
        }

        private void Sync_Update(Datum<DpiParameterData> data, UpdatedDataSet updater)
        {
            lock (SyncRoot)
            {
                // The updater decides whether this value should take the parameter's change;
                // SetData makes the mirrored check with the arguments reversed.
                if (updater.HasBeenUpdatedLess(this, m_parameterItem.InternalValue))
                {
                    // Calls base.SetData rather than the override, so the value just read from the
                    // parameter is not written back to it; the (byte) cast keeps only the low
                    // eight bits, e.g. 300 becomes 44.
                    base.SetData(GetData((byte)data.Value.GetUIntToWrite(), data.UtcTimeStamp), updater);
                }
            }
        }

        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            // Stores the value here first, then forwards it to the parameter when there is one.
            bool retVal = base.SetData(data, updater);

            if (m_parameterItem.IsNotNull())
            {
                if (updater.HasBeenUpdatedLess(m_parameterItem.InternalValue, this))
                {
                    // Assumes the incoming datum is a Datum<byte>; any other type throws on this
                    // cast.
                    Datum<byte> typedData = (Datum<byte>)data;
                    DpiParameterData internalValue = m_parameterItem.GetInternalValue((uint)typedData.Value);
                    m_parameterItem.InternalValue.SetData(internalValue, data.UtcTimeStamp, updater);
                }
            }

            return retVal;
        }

        public override Datum<byte> GetData(byte value, DateTime utcTimeStamp)
        {
            // The byte is used both as the raw value and as the trend value, and its text uses the
            // current culture.
            return new Datum<byte>(value, value.ToString(CultureInfo.CurrentCulture), value, utcTimeStamp);
        }

        public override string Description { get { return m_description; } }

        public override bool IsSupported
        {
            get
            {
                if (m_parameterItem.IsNull())
                {
                    return false;
                }
                return base.IsSupported;
            }
        }

        public override Datum<byte> Default
        {
            get
            {
                // Without a parameter the default is 0, as for Minimum.
                if (m_parameterItem.IsNull()) return GetData(0, DateTime.MinValue);
                // Takes the parameter's own default and narrows it to a byte.
                byte defaultValue = (byte)m_parameterItem.DefaultInternalData.Data.Value.GetUIntToWrite();

                return GetData(defaultValue, DateTime.MinValue);
            }
        }

        public ValidateResponse<byte> TryGetValue(string valueString)
        {
            byte value;
            // Byte.TryParse accepts only 0 to 255 in the current culture, so "256" or "-1" fail
            // and the response carries 0.
            if (Byte.TryParse(valueString, out value))
            {
                return new ValidateResponse<byte>(value, Result.GetSuccessResult());
            }
            return new ValidateResponse<byte>(0, new Result("unable to parse address"));
        }

        public IWritable<byte> WriteSource { get; private set; }

        public ValidateResponse<byte> Validate(byte value)
        {
            if (m_parameterItem.IsNotNull())
            {
                // The parameter validates first; on success its validated value replaces the input
                // before the manager's check.
                ValidateResponse<DpiParameterData> result = m_parameterItem.InstanceValidateInternal(m_parameterItem.GetInternalValue(value));
                if (!result.Result.IsSuccess())
                {
                    return new ValidateResponse<byte>(value, result.Result);
                }
                value = (byte)result.Data.GetUIntToWrite();
            }
            return Manager.Validate(this, value);
        }

        public Result CanWrite
        {
            get
            {
                if (m_parameterItem.IsNotNull())
                {
                    // A refusal from the parameter is returned without consulting the manager.
                    Result result = m_parameterItem.InstanceValueCanWrite;
                    if (!result.IsSuccess()) return result;
                }
                return Manager.CanWrite(this);
            }
        }

        public DatumVariantType DataUsage
        {
            get
            {
                // Matches the UInt_64 field that Minimum, Maximum and TryGetData read from trend
                // values.
                return DatumVariantType.UInt_64;
            }
        }

        public Datum Minimum
        {
            get
            {
                if (m_parameterItem.IsNull()) return GetData(0, DateTime.MinValue);
                return GetData((byte)((Datum)m_parameterItem.MinimumInternalData.Data).TrendValue.UInt_64, DateTime.MinValue);
            }
        }
        public Datum Maximum
        {
            get
            {
                if (m_parameterItem.IsNull()) return GetData(255, DateTime.MinValue);
                return GetData((byte)((Datum)m_parameterItem.MaximumInternalData.Data).TrendValue.UInt_64, DateTime.MinValue);
            }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // Always succeeds; the cast keeps only the low byte, so 256 becomes 0.
            data = GetData((byte)trendValue.UInt_64, utcTimeStamp);
            return Result.GetSuccessResult();
        }
    }
}
