/*
 * Exposes one DPI parameter's scaled value as changing data, and hands scaling, limits, defaults
 * and parsing to the parameter item it was built with. Reads are rebuilt through GetData, which
 * asks the item for fully scaled data. Writes go through SetData under the manager's lock and can
 * then be propagated through the manager. Validation checks the value against the item's scaled
 * rules before asking the manager, and write permission combines the item's check with the
 * manager's. Trend values are turned into scaled data using the item's descriptor.
 */
using System;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.Core.AddIns;
using System.Globalization;

namespace LORLEVEX.Model.DPI.Parameters
{
    /// <summary>
    /// Scaled value instance of a DPI parameter.
    /// </summary>
    internal class DpiParameterScaledValue : BasicChangingData<DpiParameterData, IDpiParametersClass>, IDpiParameterScaledValue, IDpiBasicParameterScaledValue, IDpiBasicParameterItemValue, IChangingData, IWritableData<DpiParameterData>, IChangingData<DpiParameterData>, IValidateData<DpiParameterData>, ITrendData, IDpiParameterValuePropagate
    {
        public DpiParameterScaledValue(IDpiParameterItem parameterItem, string pathID, DatumVariantType dataUsage)
            : base(parameterItem.Manager, pathID)
        {
            // The item supplies the manager handed to the base class and every scaled conversion,
            // limit and default used below.
            m_parameterItem = parameterItem;
            DataUsage = dataUsage;
        }

        #region Public IDpiParameterScaledValue as IDpiBasicParameterScaledValue Members

        /// <summary>
        /// Rebuilds the current scaled data so that language dependent content is refreshed.
        /// </summary>
        public void ReloadLanguage()
        {
            // Holding SyncRoot keeps the read of Data and its replacement together, so a
            // concurrent update cannot be lost in between; the value and timestamp are kept and
            // only the derived content is rebuilt.
            lock (SyncRoot)
            {
                Datum<DpiParameterData> lastData = Data;
                Data = GetData(lastData.Value, lastData.UtcTimeStamp);
            }
        }

        public override Datum<DpiParameterData> GetData(DpiParameterData value, DateTime utcTimeStamp)
        {
            // Reload, Validate and TryGetData all build their scaled datum through this one call.
            return m_parameterItem.GetFullScaledData(value, MMDVType.Value, utcTimeStamp);
        }

        #endregion

        #region Public IDataInstance Members

        public override string Description
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // A virtual device selects the host description resource; both resources are
                // formatted with the item's Instance.
                if (((IDpiModuleData)m_parameterItem.Manager).IsVirtualDevice)
                    return string.Format(CultureInfo.CurrentCulture, Resources.Desc_ParHostScaledVal, m_parameterItem.Instance);
                return string.Format(CultureInfo.CurrentCulture, Resources.Desc_ParScaledVal, m_parameterItem.Instance);
            }
        }

        public override Datum<DpiParameterData> Default { get { return m_parameterItem.DefaultScaledData.Data; } }

        #endregion

        #region Public IDpiParameterScaledValue as IDpiBasicParameterItemValue Members

        public IDpiParameterItem ParameterItem
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return m_parameterItem;
            }
        }

        #endregion

        #region IChangingData members

        public bool SetData(Datum data, UpdatedDataSet updater, bool propagate)
        {
            // The manager's lock is taken rather than this instance's own, so the base update and
            // the propagation form one step for any other holder of that lock.
            lock (Manager.SyncRoot)
            {
                bool result = base.SetData(data, updater);

                // Propagation passes on the base result even when that result is false.
                if (propagate)
                    Manager.PropagateUpdate(this, result, updater);

                return result;
            }
        }
            
        #endregion

        #region IDpiBasicParameterItemValue Members

        IDpiBasicParameterItem IDpiBasicParameterItemValue.ParameterItem
        {
            [System.Diagnostics.DebuggerStepThrough]
            get{ return m_parameterItem; }
        }

        #endregion

        #region IDpiParameterScaledValue Members

        /// <summary>
        /// Tries to get a DPI Parameter Data instance of scaled value from given scaled value string.
        /// </summary>
        /// <returns>A ValidateResponse holding the DPI Parameter Data instance created from given scaled value string.</returns>
        public ValidateResponse<DpiParameterData> TryGetValue(string valueString)
        {
            // Only the parsed value is returned, so its timestamp does not matter; if parsing
            // yields no datum, the response carries a null value together with the failure result.
            Result result = ParameterItem.TryParseScaled(valueString, DateTime.MinValue, out var data);
            return new ValidateResponse<DpiParameterData>(data?.Value, result);
        }

        public IWritable<DpiParameterData> WriteSource { get; set; } = null;

        public ValidateResponse<DpiParameterData> Validate(DpiParameterData value)
        {
            // The item checks the scaled datum first; a failure returns at once and the manager is
            // not consulted.
            ValidateResponse<DpiParameterData> response =
                m_parameterItem.InstanceValidateScaled(GetData(value, DateTime.MinValue), out Datum<DpiParameterData> data);
            if (!response.Result.IsSuccess())
                return response;

            return Manager.Validate(this, value);
        }

        public Result CanWrite
        {
            get
            {
                // An item-level refusal short-circuits, so the manager is asked only once the item
                // allows writing.
                Result result = ParameterItem.InstanceValueCanWrite;
                if (!result.IsSuccess())
                    return result;

                return ((IDataManager)ParameterItem.Manager).CanWrite((IChangingData)this);
            }
        }
            
        #endregion

        #region Public dyamic Value Members

        public DatumVariantType DataUsage { get; private set; }
        public Datum Minimum { [System.Diagnostics.DebuggerStepThrough] get { return m_parameterItem.MinimumScaledData.Data; } }
        public Datum Maximum { [System.Diagnostics.DebuggerStepThrough] get { return m_parameterItem.MaximumScaledData.Data; } }
            
        #endregion

        #region ITrendData Members

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // The out value is cleared before the try block, so a failed conversion leaves it
            // null, and any exception comes back as a Result instead of being thrown.
            data = null;
            try
            {
                data = GetData(DpiParameterData.CreateScaled(trendValue, m_parameterItem.Descriptor), utcTimeStamp);
                return Result.GetSuccessResult();
            }
            catch (Exception ex)
            {
                return ex.GetAsResult();
            }
        }
            
        #endregion

        #region Public IMessageItemValue Members

        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            // Calls made through the base signature always propagate; a datum of any other type
            // makes this cast throw InvalidCastException.
            return SetData((Datum<DpiParameterData>)data, updater, true);
        }

        #endregion

        #region Private members
        private IDpiParameterItem m_parameterItem;
        /// <summary>
        /// The explicit interface implementation returns the same Manager, typed as the basic
        /// parameters class.
        /// </summary>
        IDpiBasicParametersClass IDpiBasicParameterItemValue.Manager
        {
            [System.Diagnostics.DebuggerStepThrough]
            get{ return Manager; }
        }

			#endregion
		}
}
