/*
 * Presents an integer drive parameter as a byte, with values outside 0 to 255 shown as 0.
 * Parameter changes reach the byte through Sync_Update, and every SetData writes the byte back to
 * the parameter, widened to ushort. HasBeenUpdatedLess guards, locked on each side's SyncRoot,
 * keep one change from echoing back within the same updater. Validation adds the parameter's own
 * checks and side effects to the manager's, and device reads and writes go through a nested proxy
 * that forwards to the parameter's sources.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.DSI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
    internal class WritableByte
        : BasicChangingData<byte, IDsiModuleData>, IWritableByte
    {
        // Sync for internal value
        public IDsiParameterItem Parameter { get; private set; }
        private string m_description;
        private SingleSync m_sync;

        public WritableByte(
            IDsiModuleData manager,
            IDsiParameterItem parameter,
            string pathID,
            string description)
                : base(manager, pathID)
        {
            m_description = description;
            this.Parameter = parameter;
            // Holds the subscription that routes parameter changes to Sync_Update.
            m_sync = SingleSync.Create(parameter.InternalValue, Sync_Update);
            // A read proxy exists only if the parameter can be read, and a write proxy only if it
            // can also be written.
            if (parameter.InternalValue.ReadSource.IsNotNull())
            {
                var readerWriter = new ByteProxyReaderWriter(this);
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
                // Skips the parameter's value if this object was updated more recently within this
                // updater, so its own write doesn't return here.
                if (updater.HasBeenUpdatedLess(this, Parameter.InternalValue))
                {
                    base.SetData(
                        GetData(ParameterToByte(data.Value.Value), data.UtcTimeStamp),
                        updater);
                }
            }
        }

        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            var result = base.SetData(data, updater);
            // Throws InvalidCastException if the datum is not a Datum<byte>.
            var value = ((Datum<byte>)data).Value;
            lock (Parameter.InternalValue.SyncRoot)
            {
                // Unlike WritableBool, every value is written through, including 0.
                if (updater.HasBeenUpdatedLess(Parameter.InternalValue, this))
                {
                    Parameter.InternalValue.SetData(
                        Parameter.InternalValue.GetData((ushort)value, data.UtcTimeStamp),
                        updater);
                }
            }
            return result;
        }

        public override Datum<byte> GetData(byte value, DateTime utcTimeStamp)
        {
            // The text form uses the current culture.
            return new Datum<byte>(value, value.ToString(CultureInfo.CurrentCulture), value, utcTimeStamp);
        }

        public override string Description { get { return m_description; } }
        public override Datum<byte> Default
        {
            // Out-of-range defaults show as 0; e.g. a default of 300 gives 0.
            get { return GetData(ParameterToByte(Parameter.DefaultInternalData.Data.Value.Value), DateTime.MinValue); }
        }



        public ValidateResponse<byte> TryGetValue(string valueString)
        {
            byte value;
            // byte.TryParse rejects negatives, values above 255 and decimals; on failure the value
            // returned is 0.
            if (!byte.TryParse(valueString, out value))
            {
                var result = new Result(
                    "Could not parse byte: " + valueString,
                     DescriptionHelper.InvalidValueHeader(this),
                     CommonStrings.UnableToParse(this, valueString));

                return new ValidateResponse<byte>(0, result);
            }
            return new ValidateResponse<byte>(value, Result.GetSuccessResult());
        }

        public IWritable<byte> WriteSource { get; private set; }
        public ValidateResponse<byte> Validate(byte value)
        {
            // Starts from the WriteValueLine result; a failing internal check replaces it and
            // returns before the manager is asked, and otherwise its side effects are appended.
            var result = new ValidateResponse<byte>(value,
                this.WriteValueLine(value));
            var internalResult = Parameter.InternalValue.Validate(
                new DsiInternalValue(
                    (ushort)value,
                    Parameter.Descriptor.Data.Value.ParameterType));
            if (!internalResult.Result.IsSuccess())
            {
                result.Result = internalResult.Result;
                return result;
            }
            result.SideEffects.AddRange(internalResult.SideEffects);
            Manager.Validate(this, result);
            return result;
        }

        public Result CanWrite
        {
            get
            {
                var instanceCanWrite = Parameter.InstanceCanWrite;
                if (!instanceCanWrite.IsSuccess()) return instanceCanWrite;

                return Manager.CanWrite(this);
            }
        }

        public DatumVariantType DataUsage
        {
            // Reported as a 64-bit integer for display and trending.
            get { return DatumVariantType.Int_64; }
        }

        public Datum Minimum
        {
            // Limits go through ParameterToByte, so a limit outside 0 to 255 becomes 0; e.g. a
            // maximum of 1000 shows as 0.
            get { return GetData(ParameterToByte(Parameter.MinimumInternalData.Data.Value.Value), DateTime.MinValue); }
        }
        public Datum Maximum
        {
            get { return GetData(ParameterToByte(Parameter.MaximumInternalData.Data.Value.Value), DateTime.MinValue); }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // In an unchecked context the cast keeps the low 8 bits, e.g. 258 becomes 2.
            data = GetData((byte)trendValue.UInt_64, utcTimeStamp);
            return Result.GetSuccessResult();
        }

        private byte ParameterToByte(int parValue)
        {
            // E.g. -1 and 256 both give 0, while 200 stays 200.
            if(parValue < 0 || parValue > byte.MaxValue)
            {
                return 0;
            }
            return (byte)parValue;
        }

        private class ByteProxyReaderWriter : IWritable<byte>, IReadable
        {
            private WritableByte m_owner;

            public ByteProxyReaderWriter(WritableByte owner)
            {
                m_owner = owner;
            }

            public void BeginWrite(byte value, Object userToken, Action<Response> callback)
            {
                // The byte is widened to ushort and tagged with the parameter's type before it is
                // sent.
                m_owner.Parameter.InternalValue.WriteSource.BeginWrite(
                    new DsiInternalValue((ushort)value, m_owner.Parameter.Descriptor.Data.Value.ParameterType),
                    userToken, callback);
            }
            public void BeginRead(UpdatedDataSet updater, Object userToken, Action<Response<UpdatedDataSet>> callback)
            {
                // Reads go unchanged to the parameter's read source.
                m_owner.Parameter.InternalValue.ReadSource.BeginRead(updater, userToken, callback);
            }
        }
    }
}
