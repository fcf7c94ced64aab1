/*
 * Presents a parameter item's value in scaled units as a changing data source, and hands every
 * conversion to the owning item. Scaled datums, limits and the default come from the owner. Writes
 * go through ScaledValueWriter, which converts the scaled value to internal form and forwards it
 * to the internal value's write source. SetData updates this value and, under the item's lock,
 * copies the converted value into the internal value. ReloadLanguage rebuilds the current datum so
 * that its text follows the active resources.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.DPI.Properties;

namespace LORLEVEX.Model.DPI.BasicParameters
{
    internal class DpiBasicParameterScaledValue : BasicChangingData<DpiParameterData, IDpiBasicParametersClass>, IDpiBasicParameterScaledValue
    {
        private IDpiBasicParameterItem m_owner;

        public DpiBasicParameterScaledValue(IDpiBasicParameterItem owner, string pathID, DatumVariantType dataUsage)
            : base(owner.Manager, pathID)
        {
            m_owner = owner;
            DataUsage = dataUsage;
        }

        public override Datum<DpiParameterData> GetData(DpiParameterData value, DateTime utcTimeStamp)
        {
            // Always asks the owner for the full scaled datum of the value kind, so the text,
            // timestamp and any formatting come from the item rather than from this class.
            return m_owner.GetFullScaledData(value, MMDVType.Value, utcTimeStamp);
        }

        #region IDataSource Members
        /// <summary>
        /// Description of this data source
        /// </summary>
        public override string Description
        {
            [DebuggerStepThrough]
            get
            {
                // A virtual device gets the host wording; both branches format the owner's
                // instance number into the text.
                if (ParameterItem.Manager.IsVirtualDevice)
                    return string.Format(CultureInfo.CurrentCulture, Resources.Desc_ParHostScaledVal, m_owner.Instance);
                return string.Format(CultureInfo.CurrentCulture, Resources.Desc_ParScaledVal, m_owner.Instance);
            }
        }
        /// <summary>
        /// Gives the default for the data source
        /// </summary>
        public override Datum<DpiParameterData> Default
        {
            get { return m_owner.DefaultScaledData.Data; }
        }
        #endregion

        #region IDpiBasicParameterItemValue Members

        public IDpiBasicParameterItem ParameterItem
        {
            [DebuggerStepThrough]
            get { return m_owner; }
        }

        #endregion

        #region IDpiParameterScaledValue Members

        public DatumVariantType DataUsage { get; private set; }

        public Datum Minimum
        {
            get { return m_owner.MinimumScaledData.Data; }
        }

        public Datum Maximum
        {
            get { return m_owner.MaximumScaledData.Data; }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            data = null;
            try
            {
                // The trend value is turned into scaled data using the item's descriptor. If that
                // conversion or GetData throws, the exception becomes a failure result and data
                // stays null.
                DpiParameterData paramData = DpiParameterData.CreateScaled(trendValue, m_owner.Descriptor);
                data = GetData(paramData, utcTimeStamp);
                return Result.GetSuccessResult();
            }
            catch (Exception exc)
            {
                return exc.GetAsResult();
            }
        }

        public override string ToString()
        {
            return PathId + " - " + ((Datum)Data).String;
        }
        #endregion

        #region IValidateData<DpiParameterData> Members

        public ValidateResponse<DpiParameterData> TryGetValue(string valueString)
        {
            // The minimum timestamp is passed because only the parsed value is used here.
            Result result = ParameterItem.TryParseScaled(valueString, DateTime.MinValue, out Datum<DpiParameterData> workingData);
            // A failed parse leaves workingData null, so the response carries a null value
            // together with the failure result.
            return workingData == null
                ? new ValidateResponse<DpiParameterData>(null, result) // have to check item since workingData is only set if the parse passed
                : new ValidateResponse<DpiParameterData>(workingData.Value, result); // existing data is not necessarily correct.
        }

        #endregion

        #region IWritableData<DpiParameterData> Members
        public IWritable<DpiParameterData> WriteSource { get; set; }

        /// <summary>
        /// Converts a scaled write into an internal write. Every path ends in the callback, either
        /// posted here on failure or passed on to the internal write source.
        /// </summary>
        public class ScaledValueWriter : IWritable<DpiParameterData>
        {
            public IDpiBasicParameterScaledValue Owner { get; private set; }
            public ScaledValueWriter(IDpiBasicParameterScaledValue owner)
            {
                this.Owner = owner;
            }

            #region IWritable<DpiParameterData> Members

            public void BeginWrite(DpiParameterData value, object userToken, Action<Response> callback)
            {
                // The callback is required because the failure paths below report only through it.
                if (callback.IsNull())
                {
                    throw new ArgumentNullException("callback", "callback must be used so that UpdatedDataSet can be disposed");
                }
                try
                {
                    // The raw value is wrapped as a full scaled datum before the owner converts it
                    // to internal units.
                    Result result = Owner.ParameterItem.TryConvertScaledToInternal(Owner.GetData(value, DateTime.MinValue), MMDVType.Value, out Datum<DpiParameterData> unscaledValue);
                    if (!result.IsSuccess())
                    {
                        ThreadInvoker.BeginInvoke(callback, new Response(userToken, result, DateTime.UtcNow));
                    }
                    else
                    {
                        // The user token and callback pass through unchanged, so completion is
                        // reported by the internal value's writer.
                        Owner.ParameterItem.InternalValue.WriteSource.BeginWrite(unscaledValue.Value, userToken, callback);
                    }
                }
                catch (Exception exc)
                {
                    // Exceptions are posted to the callback instead of being thrown to the caller.
                    ThreadInvoker.BeginInvoke(callback, new Response(userToken, exc.GetAsResult(), DateTime.UtcNow));
                }
            }

            #endregion
        }

        #endregion

        #region IChangingData<DpiParameterData> Members

        #region IValidateData<DpiParameterData> Members

        public ValidateResponse<DpiParameterData> Validate(DpiParameterData value)
        {
            // The item's own scaled validation runs first. Its unscaled output is discarded, and
            // the manager sees only values that passed it.
            ValidateResponse<DpiParameterData> response = ParameterItem.InstanceValidateScaled(GetData(value, DateTime.MinValue), out Datum<DpiParameterData> unscaledValue);
            if (!response.Result.IsSuccess())
            {
                return response;
            }
            else
            {
                return Manager.Validate(this, value);
            }
        }

        #endregion

        public Result CanWrite
        {
            get
            {
                // The item's write permission is checked first; the manager is asked only when
                // that succeeds.
                Result result = ParameterItem.InstanceValueCanWrite;
                if (!result.IsSuccess())
                {
                    return result;
                }
                return ParameterItem.Manager.CanWrite(this);
            }
        }
        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="updater">The dataset between items that can update each other.</param>
        /// <returns>
        /// True if the data changed.
        /// </returns>
        public override bool SetData(Datum data, Model.Core.UpdatedDataSet updater)
        {
            // The item's shared lock keeps the scaled and internal updates together as one step.
            lock (ParameterItem.ItemSyncRoot)
            {
                bool result = base.SetData( data, updater );
                // The internal value is set only when the updater reports it is behind this item
                // and the conversion succeeds. A failed conversion still leaves this value
                // changed.
                if (updater.HasBeenUpdatedLess(ParameterItem.InternalValue, this) && ParameterItem.TryConvertScaledToInternal((Datum<DpiParameterData>)data, MMDVType.Value, out Datum<DpiParameterData> convertedToInternal).IsSuccess())
                {
                    ParameterItem.InternalValue.SetData(convertedToInternal, updater);
                }
                // The return value reflects only this value's change, not the internal value's.
                return result;
            }
        }

        #endregion

        /// <summary>
        /// Reloads the scaled value.
        /// </summary>
        public void ReloadLanguage()
        {
            // The same value and timestamp are reused, so only the datum's text can differ after
            // the reload.
            lock (SyncRoot)
            {
                Datum<DpiParameterData> currentData = base.Data;
                // this will not change anything referenced other than copied Datum text. (Min/Max/default)
                // the value will not change based on a new description.
                this.Data = this.GetData( currentData.Value, currentData.UtcTimeStamp);
            }
        }
    }
}
