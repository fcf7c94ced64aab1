/*
 * Models a parameter's internal value as changing data owned by a parameter item. The owner builds
 * the data, defaults and limits, and also parses and validates each instance, while the manager
 * handles locking, cross-checks and update propagation. Writes go through SetData, which stores
 * the value through the base class under the manager's sync root and then, unless told otherwise,
 * passes the change to the manager's PropagateUpdate. Validation and write checks consult the
 * manager only after the owner's own checks succeed.
 */
using System;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Parameters
{
    #region Parameter Internal Value

    internal class DpiParameterInternalValue : BasicChangingData<DpiParameterData, IDpiParametersClass>, IDpiParameterInternalValue, IDpiParameterValuePropagate
    {
        #region Declarations

        private IDpiParameterItem m_owner;

        #endregion

        #region Construction

        public DpiParameterInternalValue( IDpiParameterItem owner, string pathID )
            : base( owner.Manager, pathID )
        {
            m_owner = owner;
        }

        #endregion

        #region IDpiParameterInternalValue Methods

        public override Datum<DpiParameterData> GetData(DpiParameterData value, DateTime utcTimeStamp)
        {
            // The owner builds the full datum tagged as MMDVType.Value, so formatting and
            // timestamping stay with the parameter item.
            return m_owner.GetFullInternalData(value, MMDVType.Value, utcTimeStamp );
        }

        #endregion

        #region Properties

        public override string Description
        {
            get
            {
                // Virtual devices use a different description resource; both forms are formatted
                // with the owner's instance number.
                if (ParameterItem.Manager.IsVirtualDevice)
                {
                    return string.Format(CultureInfo.CurrentCulture, Resources.Desc_ParHostInternalVal, m_owner.Instance);
                }
                else
                {
                    return string.Format(CultureInfo.CurrentCulture, Resources.Desc_ParInternalVal, m_owner.Instance);
                }
            }
        }

        public override Datum<DpiParameterData> Default
        {
            get { return m_owner.DefaultInternalData.Data; }
        }

        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            // The cast throws InvalidCastException for any datum that is not a
            // Datum<DpiParameterData>; propagation is on by default.
            return SetData( (Datum<DpiParameterData>)data, updater, true );
        }

        public bool SetData(Datum data, UpdatedDataSet updater, bool propagate)
        {
            // Holding the sync root keeps the store and the propagation together against other
            // code locking the same object.
            lock( Manager.SyncRoot )
            {
                bool hasChanged = base.SetData(data, updater);
                // PropagateUpdate is called even when nothing changed, so the manager always
                // receives the hasChanged flag.
                if( propagate )
                {
                    Manager.PropagateUpdate(this, hasChanged, updater);
                }
                return hasChanged;
            }
        }

        #endregion

        #region IDpiParameterInternalValue

        public IDpiParameterItem ParameterItem { get { return m_owner; } }

        IDpiBasicParameterItem IDpiBasicParameterItemValue.ParameterItem { get { return m_owner; } }
        #endregion

        public ValidateResponse<DpiParameterData> TryGetValue(string valueString)
        {
            // Only the parsed value matters here, so DateTime.MinValue is passed as timestamp; a
            // null datum yields a null value next to the parse result.
            var rslt = m_owner.TryParseInternal(valueString, DateTime.MinValue, out var valData);
            return new ValidateResponse<DpiParameterData>( valData?.Value, rslt);
        }

        public IWritable<DpiParameterData> WriteSource { get; set; }

        public ValidateResponse<DpiParameterData> Validate(DpiParameterData value)
        {
            var rslt = m_owner.InstanceValidateInternal(value);
            // The manager's cross-validation runs only after the owner's instance check passes.
            if (!rslt.Result.IsSuccess()) { return rslt; }

            return Manager.Validate(this, value);
        }

        public Result CanWrite
        {
            get
            {
                var rslt = ParameterItem.InstanceValueCanWrite;
                if (!rslt.IsSuccess()) { return rslt; }

                // Single-precision parameters refuse internal writes even when the owner allows
                // writing; the manager is asked last.
                if( ParameterItem.Descriptor.ParameterType() == DpiParameterType.Single )
                {
                    return new Result( "Cannot write to the internal value of a floating point number" );
                }

                return ParameterItem.Manager.CanWrite(this);
            }
        }

        public DatumVariantType DataUsage
        {
            get { return Data.Value.DataUsage; }
        }

        public Datum Minimum
        {
            get { return m_owner.MinimumInternalData.Data; }
        }

        public Datum Maximum
        {
            get { return m_owner.MaximumInternalData.Data; }
        }

        #region ITrendData

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // The trend's 64-bit unsigned value is truncated to uint, so 0x1_0000_0005 becomes 5;
            // the result is always success.
            var val = DpiParameterData.Create((uint)trendValue.UInt_64, m_owner.Descriptor);
            data = GetData(val, utcTimeStamp);
            return Result.GetSuccessResult();
        }

        public override string ToString()
        {
            // Shown as the path followed by the current data's string, for example "path - 42".
            return this.PathId + " - " + Data.String;
        }
        #endregion

        IDpiBasicParametersClass IDpiBasicParameterItemValue.Manager
        {
            get
            {
                return this.Manager;
            }
        }
        #endregion
    }
}
