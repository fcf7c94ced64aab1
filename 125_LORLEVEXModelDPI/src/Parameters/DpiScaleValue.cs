/*
 * Provides scaling values attached to a parameter item as changing data of a plain integer type,
 * with a signed short variant and an unsigned ushort variant. Each instance keeps an offline value
 * fixed at construction, which is also its default and the initial offline-active data, together
 * with the instance number of the referenced parameter. Data is built directly from the value, its
 * string form and its Int64 conversion. Writes follow the same pattern as other parameter values:
 * store under the manager's sync root, then optionally report to PropagateUpdate. Subclasses
 * supply the limits, trend conversion and GetScaler for their type.
 */
using System;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Parameters
{
    /// <summary>
    /// TData must be convertible by Convert.ToInt64, because every datum carries an Int64 form of
    /// the value.
    /// </summary>
    internal abstract class DpiScaleValue<TData> :
        BasicChangingData<TData, IDpiParametersClass>,
        IDpiScalingValue<TData> ,
        IDpiParameterValuePropagate
    {
        #region Declarations

        private IDpiParameterItem   m_owner;
        private string              m_description;

        #endregion

        #region Construction

        public DpiScaleValue( IDpiParameterItem owner, string pathID, string description, TData offlineValue, ushort parInstance )
            : base( owner.Manager, pathID )
        {
            m_owner         = owner;
            m_description   = description;

            // The offline datum uses DateTime.MinValue as its timestamp; OfflineActiveData starts
            // out equal but has a public setter, while OfflineData stays fixed.
            OfflineData         = GetData( offlineValue, DateTime.MinValue );
            OfflineActiveData   = OfflineData;
            RefParameterInstance = parInstance;
        }
        #endregion

        #region IDpiParameterOnOffInternalInfo Accessors

        IDpiBasicParameterItem IDpiBasicParameterItemValue.ParameterItem
        {
            get { return m_owner; }
        }

        public IDpiParameterItem ParameterItem
        {
            get { return m_owner; }
        }

        public Datum<TData> OfflineData { get; private set; }

        public Datum<TData> OfflineActiveData { get; set; }

        public ushort RefParameterInstance { get; private set; }
        #endregion

        #region BasicChangingData Overrides

        public override Datum<TData> GetData(TData value, DateTime utcTimeStamp)
        {
            // A short of -12 gives the string "-12" and the Int64 -12; for short and ushort the
            // Int64 conversion cannot overflow.
            return new Datum<TData>( value, value.ToString(), Convert.ToInt64(value, CultureInfo.CurrentCulture), utcTimeStamp);
        }

        public override string Description
        {
            get { return m_description; }
        }

        public override Datum<TData> Default
        {
            get { return OfflineData; }
        }

        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            // The datum is passed on uncast, and the base class receives it as a plain Datum.
            return SetData( data, updater, true );
        }

        public bool SetData(Datum data, UpdatedDataSet updater, bool propagation)
        {
            lock( Manager.SyncRoot )
            {
                bool hasChanged = base.SetData(data, updater);
                if( propagation )
                {
                    // The manager is notified whether or not the value changed, receiving
                    // hasChanged as a flag.
                    Manager.PropagateUpdate(this, hasChanged, updater);
                }
                return hasChanged;
            }
        }

        public DatumVariantType DataUsage
        {
            // Always Int_64 whatever TData is, matching the Int64 form stored in each datum.
            get{ return DatumVariantType.Int_64; }
        }
        #endregion

        IDpiBasicParametersClass IDpiBasicParameterItemValue.Manager { get { return Manager; } }

        public abstract Datum Minimum { get; }

        public abstract Datum Maximum { get; }

        public abstract Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data);

        #region IDpiScalingValue Methods

        /// <summary>
        /// Subclasses narrow the parameter data to their own type through an explicit cast.
        /// </summary>
        protected abstract TData GetScaler( DpiParameterData value );
        #endregion
    }
    #region Signed Value

    internal class DpiSScaleValue : DpiScaleValue<short>
    {
        #region Construction

        public DpiSScaleValue( IDpiParameterItem owner, string pathID, string description, short offlineValue, ushort parInstance )
            : base( owner, pathID, description, offlineValue, parInstance )
        {
        }
        #endregion

        public override Datum Minimum
        {
            // The limits span the whole short range, -32768 to 32767, with no timestamp.
            get { return GetData( short.MinValue, DateTime.MinValue); }
        }

        public override Datum Maximum
        {
            get { return GetData(short.MaxValue, DateTime.MinValue); }
        }

        public override Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // Without checked arithmetic, the cast keeps the low 16 bits, so a trend value of
            // 40000 becomes -25536; success is returned regardless.
            short val = (short)trendValue.Int_64;
            data = GetData(val, utcTimeStamp);
            return Result.GetSuccessResult();
        }

        #region IDpiScalingValue Methods

        protected override short GetScaler(DpiParameterData value)
        {
            // Relies on DpiParameterData's explicit conversion to short.
            return (short)value;
        }
        #endregion
    }
    #endregion

    #region Unsigned Value

    internal class DpiUScaleValue : DpiScaleValue<ushort>
    {
        #region Construction

        public DpiUScaleValue( IDpiParameterItem owner, string pathID, string description, ushort offlineValue, ushort parInstance )
            : base( owner, pathID, description, offlineValue, parInstance )
        {
        }
        #endregion

        public override Datum Minimum
        {
            // The unsigned range is 0 to 65535.
            get { return GetData(0, DateTime.MinValue); }
        }

        public override Datum Maximum
        {
            get { return GetData(ushort.MaxValue, DateTime.MinValue ); }
        }

        public override Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // Out-of-range trend values wrap when cast, so 70000 becomes 4464 and -1 becomes
            // 65535; success is always returned.
            ushort val = (ushort)trendValue.Int_64;
            data = GetData(val, utcTimeStamp);
            return Result.GetSuccessResult();
        }

        #region IDpiScalingValue Methods

        protected override ushort GetScaler(DpiParameterData value)
        {
            // Relies on DpiParameterData's explicit conversion to ushort.
            return (ushort)value;
        }
        #endregion
    }
    #endregion
}
