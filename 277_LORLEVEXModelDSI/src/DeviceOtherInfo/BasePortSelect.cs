namespace LORLEVEX.Model.DSI.DeviceOtherInfo
{
    using System;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.DSI.Parameters;
    using LORLEVEX.Model.StdDrive.Node;
    using LORLEVEX.Model.StdDrive;
    using LORLEVEX.Utilities;

    /// <summary>
    /// Base port select.
    /// </summary>
    internal abstract class BasePortSelect : BasicChangingData<bool, IDsiDeviceOtherInfoClass>, IDsiPortSelect, ITrendData
    {
        /// <summary>
        /// The description
        /// </summary>
        private string m_description;

        /// <summary>
        /// Keeps the value in step with the drive parameter; it fires whenever the parameter's
        /// internal value changes.
        /// </summary>
        private SingleSync m_parameterSync;

        /// <summary>
        /// Keeps the value in step with the port arrangement, since the same parameter value can
        /// mean a different selection once the comm module moves to another port.
        /// </summary>
        private SingleSync m_portSync;

        /// <summary>
        /// Initializes a new instance of the <see cref="BasePortSelect"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="pathID">The path identifier.</param>
        /// <param name="description">The description.</param>
        public BasePortSelect(IDsiDeviceOtherInfoClass owner, IDsiParameterItemEnum parameter, string pathID, string description)
            : base(owner, pathID)
        {
            this.m_description = description;
            this.Parameter = parameter;
            this.m_parameterSync = SingleSync.Create(this.Parameter.InternalValue, this.UpdateSelectFromParameter);
            this.m_portSync = SingleSync.Create(owner.Node.PortManagement, this.UpdateSelectFromPort);

            // Starts from the parameter's default with a minimum timestamp, so any real reading
            // from the parameter or port outranks it.
            this.Data = this.Default.ChangeTime(DateTime.MinValue);
            this.ReadSource = this.Parameter.InternalValue.ReadSource;
            // A write source is only offered when the parameter itself can be written; otherwise
            // WriteSource stays null and the setting is read-only.
            if (this.Parameter.InternalValue.WriteSource.IsNotNull())
            {
                this.WriteSource = new BoolWriteSource(this);
            }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        public override string Description
        {
            get { return this.m_description; }
        }

        /// <summary>
        /// Gets the default.
        /// </summary>
        public override Datum<bool> Default
        {
            get
            {
                // The default is derived from the parameter's catalog default, so it depends on
                // the port arrangement at the moment it is read.
                bool defValueBool = this.ParameterToValue(this.Parameter.DefaultInternalData.Data.Value.Value);
                return this.GetData(defValueBool, DateTime.MinValue);
            }
        }

        /// <summary>
        /// If IWritable, write source.
        /// </summary>
        public IWritable<bool> WriteSource
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the can write.
        /// </summary>
        public Result CanWrite
        {
            get { return this.Manager.CanWrite(this); }
        }

        /// <summary>
        /// Gets the data usage.
        /// </summary>
        public DatumVariantType DataUsage
        {
            get { return DatumVariantType.Boolean; }
        }

        /// <summary>
        /// The minimum.
        /// </summary>
        public Datum Minimum
        {
            get { return this.GetData(false, DateTime.MinValue); }
        }

        /// <summary>
        /// The maximum.
        /// </summary>
        public Datum Maximum
        {
            get { return this.GetData(true, DateTime.MinValue); }
        }

        /// <summary>
        /// Gets the parameter.
        /// </summary>
        public IDsiParameterItemEnum Parameter { get; private set; }

        /// <summary>
        /// Parameters to value.
        /// </summary>
        /// <param name="paramValue">The parameter value.</param>
        /// <returns>
        /// true if the parameter is set to comms
        /// </returns>
        protected abstract bool ParameterToValue(int paramValue);

        /// <summary>
        /// Values to parameter.
        /// </summary>
        /// <returns>
        /// A ushort.
        /// </returns>
        protected abstract Response<ushort> ValueToParameter();

        /// <summary>
        /// Updates the select from port.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="updater">The updater.</param>
        private void UpdateSelectFromPort(Datum<FullPortArrangement> data, UpdatedDataSet updater)
        {
            // A port change carries no parameter value of its own, so the current parameter datum
            // is mapped again against the new arrangement.
            this.UpdateSelectFromParameter(this.Parameter.InternalValue.Data, updater);
        }

        /// <summary>
        /// Updates the select from parameter.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="updater">The updater.</param>
        private void UpdateSelectFromParameter(Datum<DsiInternalValue> data, UpdatedDataSet updater)
        {
            lock (this.SyncRoot)
            {
                // Takes the new value only when this setting is older than the parameter, which
                // stops an update that started here from bouncing back.
                if (updater.HasBeenUpdatedLess(this, this.Parameter.InternalValue))
                {
                    this.SetData(this.ParameterToValue(data.Value.Value), data.UtcTimeStamp, updater);
                }
            }
        }

        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="updater">The updater.</param>
        /// <returns>
        /// A boolean indicating whether the date was valid(set or better) lower priority or an exception.
        /// </returns>
        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            bool rv = base.SetData(data, updater);

            // Only true is pushed down to the parameter: false matches every value other than the
            // comms value, so there is no single parameter value to write.
            Datum<bool> selected = (Datum<bool>)data;
            if (selected.Value)
            {
                lock (this.Parameter.InternalValue.SyncRoot)
                {
                    // Mirror image of the check in UpdateSelectFromParameter; together they stop
                    // the two values from feeding each other in a loop.
                    if (updater.HasBeenUpdatedLess(this.Parameter.InternalValue, this))
                    {
                        Response<ushort> valueResponse = this.ValueToParameter();
                        // When no comm port value can be worked out (no module, unknown port), the
                        // parameter is left as it is, while this setting still keeps the value set
                        // above.
                        if (valueResponse.Result.IsSuccess())
                        {
                            this.Parameter.InternalValue.SetData(
                                this.Parameter.InternalValue.GetData(
                                    valueResponse.Data, 
                                    data.UtcTimeStamp), 
                                updater);
                        }
                    }
                }
            }

            return rv;
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="utcTimeStamp">The utc time stamp.</param>
        /// <returns>
        /// A Datum.
        /// </returns>
        public override Datum<bool> GetData(bool value, DateTime utcTimeStamp)
        {
            return new Datum<bool>(value, value.ToString(), utcTimeStamp);
        }

        /// <summary>
        /// Tries the get value.
        /// </summary>
        /// <param name="valueString">The value string.</param>
        /// <returns>
        /// the value
        /// </returns>
        public ValidateResponse<bool> TryGetValue(string valueString)
        {
            bool value;
            if (bool.TryParse(valueString, out value))
            {
                return new ValidateResponse<bool>(value, Result.GetSuccessResult());
            }

            byte oByte;
            // Also accepts "0" and "1". Any other number, such as "2", is rejected instead of
            // being read as true.
            if (byte.TryParse(valueString, out oByte) && (oByte == 0 || oByte == 1))
            {
                value = oByte == 1;
                return new ValidateResponse<bool>(value, Result.GetSuccessResult());
            }

            Result rslt = new Result("string was not a boolean or a '0' or '1'.", DescriptionHelper.InvalidValueHeader(this));
            return new ValidateResponse<bool>(false, rslt);
        }

        /// <summary>
        /// Validates the value provided.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// The success or the failure response.
        /// </returns>
        public ValidateResponse<bool> Validate(bool value)
        {
            // Writing false is refused for the same reason SetData ignores it: it does not stand
            // for one parameter value.
            if (!value)
            {
                return new ValidateResponse<bool>(value, new Result("Can only write true"));
            }

            return this.Manager.Validate(this, true);
        }

        /// <summary>
        /// Tries the get data.
        /// </summary>
        /// <param name="trendValue">The value.</param>
        /// <param name="utcTimeStamp">The timestamp.</param>
        /// <param name="data">The data.</param>
        /// <returns>
        /// The result.
        /// </returns>
        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            data = this.GetData(trendValue.Boolean, utcTimeStamp);
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Turns a boolean write into a write of the matching drive parameter value through the
        /// parameter's own write source.
        /// </summary>
        private class BoolWriteSource : ProxyWriteTranslator<bool, DsiInternalValue>
        {
            private BasePortSelect m_owner;

            /// <summary>
            /// Initializes a new instance of the <see cref="BasePortSelect.BoolWriteSource"/> class.
            /// </summary>
            /// <param name="owner">The owner.</param>
            public BoolWriteSource(BasePortSelect owner)
                : base(owner.Parameter.InternalValue.WriteSource)
            {
                this.m_owner = owner;
            }

            /// <summary>
            /// Tries to create the proxy value.
            /// </summary>
            /// <param name="value">The value.</param>
            /// <param name="proxyValue">The proxy value.</param>
            /// <returns>
            /// The success or failure response.
            /// </returns>
            protected override Result TryCreateProxyValue(bool value, out DsiInternalValue proxyValue)
            {
                if (!value)
                {
                    // Validate rejects false first, so reaching this point with false is a caller
                    // error and not a normal failure result.
                    throw new ArgumentOutOfRangeException("value", "value must be true.  false can have multiple associated parameter values");
                }

                Response<ushort> valueResponse = this.m_owner.ValueToParameter();
                if (!valueResponse.Result.IsSuccess())
                {
                    proxyValue = null;
                    return valueResponse.Result;
                }

                // The parameter's own type from its descriptor is used, so the written value is
                // typed like the drive parameter.
                proxyValue = new DsiInternalValue(valueResponse.Data, this.m_owner.Parameter.Descriptor.Data.Value.ParameterType);
                return Result.GetSuccessResult();
            }
        }
    }
}
