/*
 * Presents an integer drive parameter as a boolean that is true only when the parameter equals a
 * configured TrueValue. Values flow both ways. Parameter changes arrive through Sync_Update, and
 * SetData(true) writes TrueValue back to the parameter, while false is never written because many
 * parameter values mean false. HasBeenUpdatedLess guards on both paths, locked on each side's
 * SyncRoot, keep an update from echoing back within the same updater. Device reads and writes go
 * through a nested proxy that forwards to the parameter's own sources.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.DSI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using System;
using System.Diagnostics.CodeAnalysis;

namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
    internal class WritableBool
        : BasicChangingData<bool, IDsiModuleData>, IWritableBool
    {
        // Sync for internal value
        public IDsiParameterItem Parameter { get; private set; }
        private string m_description;
        /// <summary>
        /// Holds the subscription that routes parameter changes to Sync_Update.
        /// </summary>
        private SingleSync m_sync;

        public WritableBool(
            IDsiModuleData manager,
            IDsiParameterItem parameter,
            string pathID,
            string description,
            int validValue)
                : base(manager, pathID)
        {
            m_description = description;
            this.Parameter = parameter;
            // E.g. TrueValue 1: parameter value 1 reads true, while 0 or 2 read false.
            this.TrueValue = validValue;
            m_sync = SingleSync.Create(parameter.InternalValue, Sync_Update);
            // A read proxy exists only if the parameter can be read, and a write proxy only if it
            // can also be written; otherwise WriteSource stays null.
            if (parameter.InternalValue.ReadSource.IsNotNull())
            {
                var readerWriter = new BoolProxyReaderWriter(this);
                this.ReadSource = readerWriter;
                if (parameter.InternalValue.WriteSource.IsNotNull())
                {
                    this.WriteSource = readerWriter;
                }
            }
            // Starts from the default value stamped DateTime.MinValue.
            Data = Default.ChangeTime(DateTime.MinValue);
        }

        private void Sync_Update(
            Datum<DsiInternalValue> data,
            UpdatedDataSet updater)
        {
            lock (SyncRoot)
            {
                // Applies the parameter's value only if this object hasn't been updated more
                // recently within this updater, which stops its own SetData from coming back here.
                if (updater.HasBeenUpdatedLess(this, Parameter.InternalValue))
                {
                    base.SetData(
                        GetData(GetIsValid(data.Value.Value), data.UtcTimeStamp),
                        updater);
                }
            }
        }

        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            var result = base.SetData(data, updater);
            // Throws InvalidCastException if the datum is not a Datum<bool>.
            var value = ((Datum<bool>)data).Value;
            // False leaves the parameter untouched, so the boolean and the parameter can disagree
            // until the parameter next changes.
            if (value)
            {
                lock (Parameter.InternalValue.SyncRoot)
                {
                    // Mirrors the guard in Sync_Update so the parameter write doesn't loop back.
                    if (updater.HasBeenUpdatedLess(Parameter.InternalValue, this))
                    {
                        Parameter.InternalValue.SetData(
                            Parameter.InternalValue.GetData(TrueValue, data.UtcTimeStamp),
                            updater);   
                    }
                }
            }
            return result;
        }

        public override Datum<bool> GetData(bool value, DateTime utcTimeStamp)
        {
            return new Datum<bool>(value, value.ToString(), value, utcTimeStamp);
        }

        public override string Description { get { return m_description; } }
        public override Datum<bool> Default
        {
            // True only if the parameter's default equals TrueValue.
            get { return GetData(GetIsValid(Parameter.DefaultInternalData.Data.Value.Value), DateTime.MinValue); }
        }

        public bool GetIsValid(int parValue)
        {
            return (parValue == TrueValue);
        }

        public int GetParValue(bool valid)
        {
            // False maps to the parameter default; e.g. TrueValue 1 and default 0 give 1 for true
            // and 0 for false.
            return valid ? TrueValue : Parameter.DefaultInternalData.Data.Value.Value; 
        }

        public int TrueValue { get; private set; }
        public void SetTrueValue(int trueValue, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            lock (SyncRoot)
            {
                // An unchanged value is a no-op; otherwise the boolean is recomputed from the
                // current parameter value, e.g. parameter 2 with TrueValue going from 1 to 2 flips
                // it to true.
                if (TrueValue == trueValue)
                    return;

                TrueValue = trueValue;
                base.SetData(GetData(GetIsValid(Parameter.InternalValue.Data.Value.Value), utcTimeStamp), updater);
            }
        }

        public ValidateResponse<bool> TryGetValue(string valueString)
        {
            bool value;
            // bool.TryParse takes "True" or "false" in any case but not "1" or "0".
            if (!bool.TryParse(valueString, out value))
            {
                var result = new Result(
                    "unable to parse as bool: " + valueString,
                     DescriptionHelper.InvalidValueHeader(this),
                     Resources.UnableToParse);
                return new ValidateResponse<bool>(false, result);
            }
            return new ValidateResponse<bool>(value, Result.GetSuccessResult());
        }

        public IWritable<bool> WriteSource { get; private set; }
        public ValidateResponse<bool> Validate(bool value)
        {
            // False is refused outright; only true goes on to the manager's validation.
            if (!value)
            {
                return new ValidateResponse<bool>(value,
                     new Result("Cannot write false - it has too many possible meanings in the parameter"));
            }
            return Manager.Validate(this, true);
        }

        public Result CanWrite
        {
            get
            {
                // The parameter's own write permission is checked before the manager's.
                var instanceCanWrite = Parameter.InstanceCanWrite;
                if (!instanceCanWrite.IsSuccess()) return instanceCanWrite;

                return Manager.CanWrite(this);
            }
        }

        public DatumVariantType DataUsage
        {
            get { return DatumVariantType.Boolean; }
        }

        /// <summary>
        /// The range is false to true, both stamped DateTime.MinValue.
        /// </summary>
        public Datum Minimum
        {
            get { return GetData(false, DateTime.MinValue); }
        }

        public Datum Maximum
        {
            get { return GetData(true, DateTime.MinValue); }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            data = GetData(trendValue.Boolean, utcTimeStamp);
            return Result.GetSuccessResult();
        }

        private class BoolProxyReaderWriter : IWritable<bool>, IReadable
        {
            private WritableBool m_owner;

            public BoolProxyReaderWriter(WritableBool owner)
            {
                m_owner = owner;
            }

            public void BeginWrite(bool value, Object userToken, Action<Response> callback)
            {
                // The value passed in is ignored: TrueValue is always sent, with the parameter's
                // type, which matches Validate accepting only true.
                m_owner.Parameter.InternalValue.WriteSource.BeginWrite(
                    new DsiInternalValue(
                        m_owner.TrueValue,
                        m_owner.Parameter.Descriptor.Data.Value.ParameterType),
                    userToken, callback);
            }
            public void BeginRead(UpdatedDataSet updater, Object userToken, Action<Response<UpdatedDataSet>> callback)
            {
                m_owner.Parameter.InternalValue.ReadSource.BeginRead(updater, userToken, callback);
            }
        }
    }
}
