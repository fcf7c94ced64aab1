/*
 * Exposes a router's single-byte node address as byte data backed by a DSI parameter item, which
 * is looked up by the first parameter number in either the diagnostics or the regular parameter
 * set. Changes to the parameter's internal value flow in through a SingleSync callback, and bytes
 * set here are pushed back into that internal value, each direction gated by
 * updater.HasBeenUpdatedLess with its arguments swapped. When no parameter is found, the members
 * fall back: IsSupported is false, the default is 0, the range is 0 to 255, and validation and
 * write checks go only to the manager.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Utilities;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.DSI.Properties;

namespace LORLEVEX.Model.DSI.Router
{
    /// <summary>
    /// NOTE: THIS CLASS CANNOT BE MODIFIED TO SUBSCRIBE FOR CHANGES ON THE UNDERLYING PARAMETER
    /// BECAUSE THE IDSIPARAMETERCLASS GUARANTEES REFERENCE STABILITY TO THE UNDERLYING PARAMETER
    /// EVEN IF THE DEVICE DISCONNECTS
    /// </summary>
    class DsiByteAddressValue : BasicChangingData<byte, IStdDriveRouterClass>, IStdDriveByteAddressValue
    {
        private SingleSync m_sync;
        private IDsiParameterItem m_parameterItem;

        public IStdDriveParameterItem Parameter
        {
            [DebuggerStepThrough]
            get { return m_parameterItem; }
        }

        public DsiByteAddressValue(IDsiRouterClass owner, string pathID, string description, IPAddressParametersData parameterNumber)
            : base(owner, pathID)
        {
            m_description = description;
            var parameters = parameterNumber.IsDiagnostic ? owner.Owner.Diagnostics : owner.Parameters;
            // TryGetValue leaves m_parameterItem null when the number is absent, and every member
            // below checks for that before touching it.
            parameters.Items.TryGetValue(parameterNumber.Parameters[0], out m_parameterItem);
            

            if (m_parameterItem.IsNotNull())
            {
                // Sync_Update runs whenever the parameter's internal value changes.
                m_sync = SingleSync.Create(m_parameterItem.InternalValue, Sync_Update);

                // The proxy writer is installed only when the underlying value has a write source;
                // otherwise WriteSource and ReadSource stay unset.
                if (m_parameterItem.InternalValue.WriteSource.IsNotNull())
                {

                    var sync = new DsiSingleByteAddressValueProxyWriter(this);
                    WriteSource = sync;
                    ReadSource = sync;
                }
            }
        }

        private void Sync_Update(Datum<DsiInternalValue> data, UpdatedDataSet updater)
        {
            
            lock (SyncRoot)
            {
                //if the it has been updated before write it!
                if (updater.HasBeenUpdatedLess(this, m_parameterItem.InternalValue))
                {
                    // base.SetData is called rather than the override so that a value arriving
                    // from the parameter is not written straight back into it.
                    base.SetData(GetData((byte)data.Value.Value, data.UtcTimeStamp), updater);
                }
            }
        }

        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            // This object's own value is stored first, then mirrored into the parameter.
            var result = base.SetData(data, updater);

            if (m_parameterItem.IsNotNull())
                if (updater.HasBeenUpdatedLess(m_parameterItem.InternalValue, this))
                {
                    // The cast requires data to be a Datum<byte>; any other datum type throws
                    // InvalidCastException.
                    var datum = (Datum<byte>)data;
                    var internalValue = m_parameterItem.GetInternalValue(datum.Value);
                    m_parameterItem.InternalValue.SetData(internalValue, data.UtcTimeStamp, updater);
                }
            return result;
        }
        #region IChangingData<DatumVariant>
        public override Datum<byte> GetData(byte value, DateTime utcTimeStamp)
        {
            // The datum carries the byte, its current-culture text, and the byte again.
            return new Datum<byte>(value, value.ToString(CultureInfo.CurrentCulture), value, utcTimeStamp);
        }
        #endregion

        #region IDataAccess
        private string m_description;

        public override string Description
        {
            [DebuggerStepThrough]
            get { return m_description; }
        }

        public override bool IsSupported
        {
            get
            {
                if (m_parameterItem.IsNull()) return false;
                return base.IsSupported;
            }
        }

        public override Datum<byte> Default
        {
            get
            {
                if (m_parameterItem.IsNull())
                    return GetData(0, DateTime.MinValue);
                // The parameter's default internal value is narrowed to byte, and
                // DateTime.MinValue marks it as carrying no real timestamp.
                var value = (byte)m_parameterItem.DefaultInternalData.Data.Value.Value;
                return GetData(value, DateTime.MinValue);
            }
        }

        /// <summary>
        /// Byte.TryParse accepts "63" but rejects "256" or "-1", which yields value 0 with error
        /// code 211.
        /// </summary>
        public ValidateResponse<byte> TryGetValue(string valueString)
        {
            byte value;
            if (Byte.TryParse(valueString, out value))
            {
                return new ValidateResponse<byte>(value, Result.GetSuccessResult());
            }
            return new ValidateResponse<byte>(0,
                new Result("unable to parse address", 211));
        }


        #endregion

        #region IWritableData<DatumVariant>
        public IWritable<byte> WriteSource { get; private set; }

        public ValidateResponse<byte> Validate(byte value)
        {
            if (m_parameterItem.IsNotNull())
            {
                // The byte is converted to the parameter's internal form and validated there. On
                // success, the value is replaced by the validated data, which may differ, and the
                // manager then gets the final check.
                var result = m_parameterItem.InstanceValidate(m_parameterItem.GetInternalValue(value));
                if (!result.Result.IsSuccess())
                {
                    return new ValidateResponse<byte>(value, result.Result);
                }
                value = (byte)result.Data.Value;
            }
            return Manager.Validate(this, value);
        }

        public Result CanWrite
        {
            get
            {
                if (m_parameterItem.IsNotNull())
                {
                    // A refusal from the parameter is returned before the manager is asked.
                    var canWrite = m_parameterItem.InstanceCanWrite;
                    if (!canWrite.IsSuccess())
                        return canWrite;
                }
                return Manager.CanWrite(this);
            }
        }
        #endregion

        #region IValidateData<DatumVariant>
        public DatumVariantType DataUsage
        {
            get { return DatumVariantType.None; }
        }

        public Datum Minimum
        {
            // The limits come from the parameter's minimum and maximum internal data through
            // TrendValue.UInt_64, narrowed to byte.
            get { return m_parameterItem.IsNull() ? GetData(0, DateTime.MinValue) : GetData((byte)((Datum)m_parameterItem.MinimumInternalData.Data).TrendValue.UInt_64, DateTime.MinValue); }
        }

        public Datum Maximum
        {
            get { return m_parameterItem.IsNull() ? GetData(byte.MaxValue, DateTime.MinValue) : GetData((byte)((Datum)m_parameterItem.MaximumInternalData.Data).TrendValue.UInt_64, DateTime.MinValue); }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // Always reports success; the 64-bit trend value is narrowed to byte without a range
            // check.
            data = GetData((byte)trendValue.UInt_64, utcTimeStamp);
            return Result.GetSuccessResult();
        }


        #endregion
    }
}
