/*
 * The user-facing scaled value of a parameter item, linked to the item's internal value.
 * Formatting goes through the owner's GetFullScaledData, text entry through the owner's
 * TryParseScaled, and validation runs the owner's check before the manager's. SetData stores the
 * scaled value, then converts it and pushes it to InternalValue when the updater's
 * HasBeenUpdatedLess check allows. ScaledValueWriter writes by converting to internal form and
 * handing the write to the internal value's write source.
 */
using System;
using System.Diagnostics;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.Parameters
{
    internal class DsiParameterScaledValue : BasicChangingData<DsiScaledValue, IDsiParametersClass>,
        IDsiParameterScaledValue
    {
        private IDsiParameterItem m_owner;
        private string m_description;

        public DsiParameterScaledValue(IDsiParameterItem owner, string pathID, string description)
        : base(owner.Manager, pathID)
        {
            m_owner = owner;
            m_description = description;
        }

        public override Datum<DsiScaledValue> GetData(DsiScaledValue value, DateTime utcTimeStamp)
        {
            // The flag is false, so enum items format this value with names or bit strings instead
            // of treating it as a limit.
            return m_owner.GetFullScaledData(value, false, utcTimeStamp);
        }

        public override string Description
        {
            [DebuggerStepThrough]
            get
            {
                return m_description;
            }
        }

        public override Datum<DsiScaledValue> Default
        {
            get
            {
                // Default is the current Data of the item's default scaled data, so it follows any
                // change made there.
                return ParameterItem.DefaultScaledData.Data;
            }
        }

        public IDsiParameterItem ParameterItem
        {
            [DebuggerStepThrough]
            get
            {
                return m_owner;
            }
        }

        public DatumVariantType DataUsage
        {
            get
            {
                // Always Double, unlike DsiParameterScaledData, which uses UInt_64 for BitEnum and
                // Boolean; TryGetData reads trendValue.Double to match.
                return DatumVariantType.Double;
            }
        }

        public Datum Minimum
        {
            get { return ParameterItem.MinimumScaledData.Data; }
        }

        public Datum Maximum
        {
            get { return ParameterItem.MaximumScaledData.Data; }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            data = GetData(new DsiScaledValue(trendValue.Double, m_owner.Descriptor.Data.Value.ParameterType, m_owner.Descriptor.Data.Value.ScaleDivisor), utcTimeStamp);
            return Result.GetSuccessResult();
        }

        public ValidateResponse<DsiScaledValue> TryGetValue(string valueString)
        {
            Datum<DsiScaledValue> value;
            // Only the parsed value is used, so the timestamp is DateTime.MinValue; if parsing
            // leaves value null, ?. passes null along with the result.
            Result result = m_owner.TryParseScaled(valueString, DateTime.MinValue, out value);
            return new ValidateResponse<DsiScaledValue>(value?.Value, result);
        }

        public IWritable<DsiScaledValue> WriteSource { get; set; }

        public ValidateResponse<DsiScaledValue> Validate(DsiScaledValue value)
        {
            // Item-level validation runs first and a failure is returned as is; the manager is
            // asked only when it succeeds.
            var retVal = m_owner.InstanceValidate(value);
            if (!retVal.Result.IsSuccess())
            {
                return retVal;
            }
            return Manager.Validate(this, value);
        }

        public Result CanWrite
        {
            [DebuggerStepThrough]
            get
            {
                // The scaled value can be written exactly when the internal value can.
                return m_owner.InternalValue.CanWrite;
            }
        }

        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            // The internal value's lock is taken before this one; any other path that takes both
            // locks must use the same order or the two can deadlock.
            lock(this.ParameterItem.InternalValue.SyncRoot)
            lock (SyncRoot)
            {
                // retVal reports only the scaled store, whatever happens to the internal value
                // afterwards.
                var retVal = base.SetData(data, updater);
                // The updater decides whether the internal value still needs this change; if
                // conversion fails, the internal value is left as it was and no error is returned.
                if (updater.HasBeenUpdatedLess(ParameterItem.InternalValue, this))
                {
                    Datum<DsiInternalValue> translated;
                    // The cast throws InvalidCastException if data is not a Datum<DsiScaledValue>.
                    var result = ParameterItem.TryConvertScaledToInternal((Datum<DsiScaledValue>)data, false, out translated);
                    if (result.IsSuccess())
                    {
                        ParameterItem.InternalValue.SetData(translated, updater);
                    }
                }
                return retVal;
            }
        }

        public void ReloadLanguage()
        {
            lock (SyncRoot)
            {   // reload the strings accordingly
                // Re-formats the current value with its own timestamp so the display text follows
                // the new language.
                var data = Data;
                Data = GetData(data.Value, data.UtcTimeStamp);
            }
        }
        /// <summary>
        /// Writes a scaled value by converting it to internal form and delegating to the internal
        /// value's WriteSource; conversion failures and exceptions reach the callback through
        /// ThreadInvoker instead of being thrown.
        /// </summary>
        public class ScaledValueWriter : IWritable<DsiScaledValue>
        {
            public IDsiParameterScaledValue Owner { get; private set; }

            public ScaledValueWriter(IDsiParameterScaledValue owner)
            {
                Owner = owner;
            }

            public void BeginWrite(DsiScaledValue value, object userToken, Action<Response> callback)
            {
                // A null callback is rejected synchronously, before any conversion or write
                // starts.
                if (callback.IsNull())
                {
                    throw new ArgumentNullException(nameof(callback), "callback must be used so that UpdatedDataSet can be disposed");
                }
                try
                {
                    Datum<DsiInternalValue> internalValue;
                    // The value is first formatted through Owner.GetData with a DateTime.MinValue
                    // timestamp, then converted with the flag set to false.
                    var result = Owner.ParameterItem.TryConvertScaledToInternal(Owner.GetData(value, DateTime.MinValue), false, out internalValue);
                    if (!result.IsSuccess())
                    {
                        ThreadInvoker.BeginInvoke(callback, new Response(userToken, result, DateTime.UtcNow));
                        return;
                    }
                    
                    // On success the callback passes to the internal write source, which then
                    // reports the outcome.
                    Owner.ParameterItem.InternalValue.WriteSource.BeginWrite(internalValue.Value, userToken, callback);
                }
                catch (Exception ex)
                {
                    // Exceptions from the conversion or from BeginWrite itself are also reported
                    // through the callback.
                    var result = ex.GetAsResult();
                    ThreadInvoker.BeginInvoke(callback, new Response(userToken, result, DateTime.UtcNow));
                }
            }
        }
    }
}
