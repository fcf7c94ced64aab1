namespace LORLEVEX.Model.DPI.Router
{
    using BasicParameters;
    using Core;
    using StdDrive.Parameters;
    using StdDrive.Router;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Utilities;
    using System.Diagnostics;
    using Properties;

    /// <summary>
    /// Exposes the address source of a router as an enum value kept in step with one drive
    /// parameter, which is read from the diagnostics map or the parameter map.
    /// </summary>
    internal class DpiAddressSourceValue :
        BasicChangingData<AddressSource, IDpiRouterClass>,
        IStdDriveAddressSourceValue
    {
        private IDpiBasicParameterItem m_parameterItem;
        private SingleSync m_sync;
        private string m_description;

        #region IStdDriveAddressSourceValue Member

        /// <summary>
        /// Gets the mapping from address source to parameter value.
        /// </summary>
        public IReadOnlyDictionary<AddressSource, ushort> SourceToParameterValue { get; private set; }
        public IReadOnlyDictionary<ushort, AddressSource> ParameterValueToSource { get; private set; }

        /// <summary>
        /// Creates a new instance of the <see cref="DpiAddressSourceValue"/> class.
        /// </summary>
        /// <param name="manager">The parent manager of this instance.</param>
        /// <param name="pathID">The path identifier of this instance.</param>
        /// <param name="description">Teh description of this instance.</param>
        /// <param name="parameterNumber">The dictionary of list of internal parameters.</param> 
        public DpiAddressSourceValue(
            IDpiRouterClass manager,
            string pathID,
            string description,
            IPAddressParametersData parameterNumber,
            IDictionary<AddressSource, ushort> sourceToParValue)
            : base(manager, pathID)
        {
            m_description = description;
            SourceToParameterValue = new Dictionary<AddressSource, ushort>(sourceToParValue);
            // The reverse map assumes each address source has its own parameter value;
            // ToDictionary throws if two sources share a value.
            ParameterValueToSource = SourceToParameterValue.ToDictionary(a => a.Value, a => a.Key);


            // With no parameters given, m_parameterItem stays null and IsSupported reports false.
            if (parameterNumber.Parameters.Count > 0)
            {
                IDpiBasicParametersClass map;
                if (parameterNumber.IsDiagnostic)
                {
                    map = Manager.Owner.Diagnostics;
                }
                else
                {
                    map = Manager.Parameters;
                }

                // Only the first parameter number is used. If the lookup fails, m_parameterItem is
                // null and the next line throws.
                map.Items.TryGetValue(parameterNumber.Parameters[0], out m_parameterItem);
                m_sync = SingleSync.Create(m_parameterItem.InternalValue, SyncUpdate);
                // The proxy is installed only when the internal value has a read source, so that
                // reads and writes go through this value.
                if (this.m_parameterItem.InternalValue.ReadSource.IsNotNull())
                {
                    DpiAddressSourceValueProxyAdapter proxy = new DpiAddressSourceValueProxyAdapter(this);
                    this.ReadSource = proxy;
                    this.WriteSource = proxy;
                }
            }
        }

        /// <summary>
        /// Called to update the primary value when the internal value updates.
        /// </summary>
        private void SyncUpdate(
            Datum<DpiParameterData> data,
            UpdatedDataSet updater)
        {
            lock (SyncRoot)
            {
                // Runs only when the parameter changed after this value. This keeps a write made
                // by SetData from echoing back here.
                if (updater.HasBeenUpdatedLess(this, this.m_parameterItem.InternalValue))
                {
                    AddressSource value;
                    // An unknown raw value leaves the default enum value, since the TryGetValue
                    // result is ignored.
                    ParameterValueToSource.TryGetValue((ushort)data.Value.GetUIntToWrite(), out value);

                    base.SetData(this.GetData(value, data.UtcTimeStamp), updater);
                }
            }
        }

        /// <summary>
        /// Called to process the attempt to write to the <see cref="BasicChangingData{T}.Current"/>
        /// value. If this method returns true. the value is written to the buffer, then marked to be written
        /// 
        /// This method will NOT be called if <see cref="IDataManager.IsWritable"/> return false.
        /// In addtion the <see cref="IDataManager.ValidateForWrite(IWritableData{DataType})"/> will be called and its results verified
        /// before calling this method.
        /// 
        /// The default implementation of this method maps primary values to its 
        /// internal and internal values to secondary and writes the secondary values.
        /// </summary>
        /// <param name="data">The value to be written.</param>
        /// <param name="updater">The <see cref="UpdatedDataSet"/> that is tracking.</param>
        /// <returns>True of the value may be written; False to cancel write.</returns>
        public override bool SetData(
            Datum data,
            UpdatedDataSet updater)
        {
            // The base write runs first, and the parameter is written only when this value is
            // newer than it. This is the mirror image of the check in SyncUpdate.
            bool ret = base.SetData(data, updater);

            // if no internal value we can't write it.
            if (m_parameterItem.IsNotNull() && updater.HasBeenUpdatedLess(m_parameterItem.InternalValue, this))
            {
                Datum<AddressSource> value = (Datum<AddressSource>)data;

                ushort intData;
                // A source with no mapping writes zero, since the TryGetValue result is ignored.
                SourceToParameterValue.TryGetValue(value.Value, out intData);

                DpiParameterData param = this.m_parameterItem.GetInternalValue(intData);
                m_parameterItem.InternalValue.SetData(param, data.UtcTimeStamp, updater);
            }

            return ret;
        }

        /// <summary>
        /// Checks to see if the value can be written to
        /// </summary>
        public Result CanWrite
        {
            get
            {
                if (this.m_parameterItem.IsNotNull())
                {
                    // A parameter that refuses writes wins over the manager's answer.
                    Result internalRes = this.m_parameterItem.InstanceValueCanWrite;
                    if (!internalRes.IsSuccess())
                    {
                        return internalRes;
                    }
                }

                return this.Manager.CanWrite(this);
            }
        }

        /// <summary>
        /// Gets the trend usage associated with this value.
        /// </summary>
        public DatumVariantType DataUsage
        {
            [DebuggerStepThrough]
            get { return DatumVariantType.Int_64; }
        }

        #endregion

        #region IStdDriveAddressSourceValue Members

        /// <summary>
        /// Returns the default value
        /// </summary>
        public override Datum<AddressSource> Default
        {
            get
            {
                // Without a parameter, Config is the fallback default.
                if (this.m_parameterItem.IsNull())
                {
                    return this.GetData(AddressSource.Parameters, DateTime.MinValue);
                }

                AddressSource parsedValue;
                if (!ParameterValueToSource.TryGetValue((ushort)this.m_parameterItem.DefaultInternalData.Data.Value.GetUIntToWrite(), out parsedValue))
                {
                    // A default the map cannot translate is reported as Invalid and logged, not
                    // thrown.
                    parsedValue = (AddressSource)(-1);
                    Logger.Instance.Info(new Result("parameter value does not correspond to known DHCP selection"));
                }
                
                return this.GetData(parsedValue, DateTime.MinValue);                
            }
        }

        /// <summary>
        /// Get the description of the value
        /// </summary>
        public override string Description
        {
            [DebuggerStepThrough]
            get { return m_description; }
        }

        /// <summary>
        /// Gets is the supported attribute.
        /// </summary>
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

        /// <summary>
        /// Returns the maximum value
        /// </summary>
        public Datum Maximum
        {
            [DebuggerStepThrough]
            get { return this.GetData(AddressSource.Parameters, DateTime.MinValue) ; }
        }

        /// <summary>
        /// Returns the minimum value
        /// </summary>
        public Datum Minimum
        {
            // The minimum is the enum's zero value, and the maximum is Dpi.
            [DebuggerStepThrough]
            get { return this.GetData(default(AddressSource), DateTime.MinValue); }
        }

        /// <summary>
        /// Returns the parameter item 
        /// </summary>
        public IStdDriveParameterItem Parameter
        {
            [DebuggerStepThrough]
            get { return this.m_parameterItem; }
        }

        /// <summary>
        /// This is a proxy for the ip writes..
        /// </summary>
        public IWritable<AddressSource> WriteSource { get; private set; }
        
        #endregion

        /// <summary>
        /// Gets the manager for this instance.
        /// </summary>
        IStdDriveRouterClass IStdDriveAddressSourceValue.Manager
        {
            [DebuggerStepThrough]
            get { return this.Manager; }
        }

        /// <summary>
        /// Gets the data for a given value, trend value and timestamp.
        /// </summary>
        /// <param name="value">The value of the data.</param>
        /// <param name="utcTimeStamp">The utc timestamp for the parse data.</param>
        /// <returns></returns>
        public override Datum<AddressSource> GetData(AddressSource value, DateTime utcTimeStamp)
        {
            // The display text and trend value are the enum's integer, so Dpi shows as its number
            // and not its name.
            return new Datum<AddressSource>(value, ((int)value).ToString(CultureInfo.CurrentCulture), (int)value, utcTimeStamp);
        }

        /// <summary>
        /// Returns the list of legal values 
        /// </summary>
        /// <returns></returns>
        public ICollection<AddressSource> GetLegalValues()
        {
            // The keys are sorted so that legal values come back in enum order, filtered by the
            // manager's validation.
            List<AddressSource> values = new List<AddressSource>(SourceToParameterValue.Keys);
            values.Sort();
            return Manager
                .Validate(this, values)
                .Where(a => a.Result.IsSuccess())
                .Select(a=>a.Data)
                .ToList();
        }

        /// <summary>
        /// Gets the datum for the given dataValue source, utc timestamp and trend value.
        /// </summary>
        /// <param name="trendValue">The data value parsed.</param>
        /// <param name="utcTimeStamp">The utc timestamp for the data value.</param>
        /// <param name="data">When completed, the returned data object.</param>
        /// <returns>The result of the parse.</returns>
        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // The 64-bit trend value is cut to int, and the result is not checked against the map;
            // this always reports success.
            data = GetData((AddressSource)(int)trendValue.UInt_64, utcTimeStamp);
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Try to parse the string given. If the string is not can be parsed, a result is
        /// returned describing the parse errors.
        /// </summary>
        /// <param name="valueString">The value to parse.</param>
        /// <returns>The parse of the string value.</returns>
        public ValidateResponse<AddressSource> TryGetValue(string valueString)
        {
            int value;
            if (int.TryParse(valueString, out value))
            {
                // Any integer parses, even one with no enum member; range is left to Validate.
                return new ValidateResponse<AddressSource>((AddressSource)value, Result.GetSuccessResult());
            }

            return
                new ValidateResponse<AddressSource>(
                    0,
                    new Result("unable to parse"));
        }

        /// <summary>
        /// Validates that the for the given value.
        /// </summary>
        /// <param name="value">The string to validate.</param>
        /// <returns>The parsed value and the test result.</returns>
        public ValidateResponse<AddressSource> Validate(AddressSource value)
        {
            // Values outside the source map are refused before the manager is asked.
            if( !SourceToParameterValue.ContainsKey(value))
            {
                return new ValidateResponse<AddressSource>(
                    value,
                    new Result("invalid enumeration"));
            }

            return this.Manager.Validate(this, value);
        }
    }
}
