using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive.CommIo;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.CommIo
{
    /// <summary>
    /// Used for table generated parameters that wire to
    /// communication backplane values
    /// </summary>
    /// <threadsafety instance="true" static="true" />
    internal class Series750DatalinkValue : BasicChangingData<uint, IDpiModuleData>, IDpiEnableDatalinkValue
    {
        #region IDpiDatalinkValue Members

        /// <summary>
        /// Fixed at construction; selects whether Validate checks against the to-device or the
        /// to-network datalinks of the owning comm I/O class.
        /// </summary>
        public Boolean IsToDeviceDatalink { get; private set; }

        /// <summary>
        /// Builds a map from each parameter the datalink may reference to the numeric value that
        /// selects it. An empty dictionary is returned when the parameter reports no references.
        /// </summary>
        public Dictionary<IStdDriveParameterItem, UInt32> GetLegalValues()
        {
            ICollection<DpiIndirect> values = m_parameter.GetAllAvailableReferences();
            var returnValue = new Dictionary<IStdDriveParameterItem, UInt32>();
            if (!values.IsNullOrEmpty())
            {
                returnValue.AddRange(from item in values
                                     select
                                         new KeyValuePair<IStdDriveParameterItem, UInt32>(item.ParameterItem,
                                                                                          item.NumericValue));
            }

            return returnValue;
        }

        public Boolean TryGetParameter(UInt32 value, out IStdDriveParameterItem parameter)
        {
            parameter = null;

            // Zero is treated as "not wired", so it never maps to a parameter. The upper bound
            // test can never be true for a UInt32.
            if (value == 0 || value > UInt32.MaxValue)
            {
                return false;
            }

            // The value is resolved against this datalink's own node, so a number only names a
            // parameter on the same device.
            var reference = new DpiIndirect(Manager.Node, value, false, String.Empty);
            parameter = reference.ParameterItem;

            // ReSharper disable ExpressionIsAlwaysNull
            return parameter.IsNotNull();


            // ReSharper restore ExpressionIsAlwaysNull
        }

        /// <summary>
        /// Inverse of TryGetParameter. A null parameter succeeds with value 0, matching the "not
        /// wired" meaning of zero.
        /// </summary>
        public Boolean TryGetValue(IStdDriveParameterItem parameter, out UInt32 value)
        {
            value = 0;

            if (parameter.IsNull())
            {
                return true;
            }

            // Parameters from another node cannot be referenced, because the numeric value is only
            // meaningful on this node.
            if (parameter.Manager.Node.RefNotEquals(Manager.Node))
            {
                return false;
            }

            // Only DPI basic parameter items can be turned into an indirect reference; any other
            // item type fails.
            var parameterItem = parameter as IDpiBasicParameterItem;
            if (parameterItem.IsNull())
            {
                return false;
            }

            var reference = new DpiIndirect(parameterItem);
            value = reference.NumericValue;
            return true;
        }

        #endregion
        /// <summary>
        /// The parameter used for this datalink
        /// </summary>
        private IDpiParameterItemParRef m_parameter;
        /// <summary>
        /// The Sync that keeps the datalink value
        /// updated from the parameter value
        /// </summary>
        private SingleSync m_updater;

        private string m_description;

        /// <summary>
        /// returns the data value as a string
        /// </summary>
        /// <returns>value as a string</returns>
        public override string ToString()
        {
            return String.Format(CultureInfo.InvariantCulture,
                "Wired to Parameter: {0}",
                m_parameter.Instance.ToString(CultureInfo.CurrentCulture));
        }

        #region construction
        /// <summary>
        /// Initializes a new instance of the <see cref="Series750DatalinkValue"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="pathId">The path id.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="description">The description.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "InternalValue doesn't override the virtual method")]
        public Series750DatalinkValue(IDpiModuleData owner, String pathId, IDpiParameterItemParRef parameter, String description, Boolean isToDeviceDatalink)
            : base(owner, pathId)
        {

            Guard.ArgumentNotNull(owner, "owner");
            Guard.ArgumentNotNull(parameter, "parameter");

            m_parameter = parameter;
            m_description = description;
            IsToDeviceDatalink = isToDeviceDatalink;
            // A write source is only exposed when the wrapped parameter value is itself writable;
            // otherwise WriteSource stays null.
            if (m_parameter.InternalValue.IsNotNull() && m_parameter.InternalValue.WriteSource.IsNotNull())
            {
                WriteSource = new DatalinkProxyWriter(m_parameter);
            }
            // Reads go through the parameter's own read source, so this datalink has no separate
            // read path.
            ReadSource = m_parameter.InternalValue.ReadSource;
            // Must come after m_parameter is assigned, because the callback reads
            // m_parameter.InternalValue.
            m_updater = SingleSync.Create(m_parameter.InternalValue, UpdateDataFromParameter);
        }
        #endregion
        /// <summary>
        /// Updates the data from parameter.
        /// </summary>
        /// <param name="parameterData">The parameter data.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "SetData isn't an override, it just has the same name and signature")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Validated in SetData")]
        private void UpdateDataFromParameter(Datum<DpiParameterData> parameterData, UpdatedDataSet updater)
        {
            // Pushes parameter changes into this datalink only when this object is behind the
            // parameter in the current update set. SetData pushes the other way under the reverse
            // test, so a change is not echoed back and forth.
            if (updater.HasBeenUpdatedLess(this, m_parameter.InternalValue))
            {
                // The parameter value is converted back to the raw unsigned value the datalink
                // stores.
                base.SetData(GetData(parameterData.Value.GetUIntToWrite(), parameterData.UtcTimeStamp), updater);
            }
        }

        #region overrides
        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="data">The data to set.</param>
        /// <param name="updater">The data manager that is setting this data.</param>
        /// <returns><see langword="true"/> if the data any attributes of this object have changed.<para/>
        /// <see langword="false"/> if no attributes changed this go round.<para/>
        /// This is <b>not</b> the same as the data changing, although if it has it will obviously return <see langword="true"/> too.<para/>
        /// So this will not necessarily return <see langword="false"/> if the data doesn't change.<para/>
        /// Object reference and the data itself need to be compared for any changes.</returns>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "BasicChangingData doesn't have the virtual method we are calling, it's our base class")]
        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            // we have to lock so the datalink value tracks the internal parameter value exactly
            // and doesn't go haywire!
            lock (SyncRoot)
            {
                // ReSharper disable PossibleNullReferenceException
                bool returnValue = base.SetData(data, updater);
                // The cast below throws InvalidCastException if a datum that is not a
                // Datum<UInt32> is passed.
                unchecked
                {
                    var value = ((Datum<UInt32>)data).Value;
                    
                    // Mirror of UpdateDataFromParameter: the parameter is written only when it
                    // lags this datalink, which stops the two objects from updating each other
                    // endlessly.
                    if (updater.HasBeenUpdatedLess(m_parameter.InternalValue, this))
                    {
                        // be sure to scale this correctly for parameter use
                        m_parameter.InternalValue.SetData(m_parameter.InternalValue.GetData(m_parameter.GetInternalValue(value),
                                                                                            data.UtcTimeStamp), updater);
                    }

                    return returnValue;
                }
                // ReSharper restore PossibleNullReferenceException
            }
        }
        #region pure overrides
        /// <summary>
        /// The numeric value is kept raw, and the display string comes from the parameter's scaled
        /// view of the same value.
        /// </summary>
        public override Datum<uint> GetData(UInt32 value, DateTime utcTimeStamp)
        {
            String scaledString = m_parameter.ScaledValue.GetData(m_parameter.GetScaledValue(value), utcTimeStamp).String;

            return new Datum<UInt32>(value, scaledString, value, utcTimeStamp);
        }

        /// <summary>
        /// A failed parse still returns a response; its value is 0 and it carries the failure
        /// result.
        /// </summary>
        public ValidateResponse<UInt32> TryGetValue(String valueString)
        {
            Datum<DpiParameterData> internalData;
            // DateTime.MinValue is used because parsing here only needs the value, not a real
            // timestamp.
            Result result = m_parameter.TryParseInternal(valueString, DateTime.MinValue, out internalData);

            return new ValidateResponse<UInt32>(unchecked((UInt32)(internalData != null ? internalData.Value.GetUIntToWrite() : 0)), result);
        }

        public override string Description
        {
            get { return m_description; }
        }

        public override Datum<UInt32> Default
        {
            get
            {
                // The default comes from the parameter's default, converted the same way as live
                // data, so both display alike.
                var data = m_parameter.DefaultInternalData.Data;
                return GetData(data.Value.GetUIntToWrite(), DateTime.MinValue);
            }
        }
        #endregion
        #endregion

        #region IWritableData<uint> Members

        public IWritable<uint> WriteSource { get; private set; }


        #endregion

        #region IValidateData<uint> Members

        public ValidateResponse<uint> Validate(uint value)
        {
            IEnumerable<IStdDriveDatalinkValue> links = null;
            // If Manager is not a comm I/O class, links stays null and the duplicate check is
            // skipped.
            var commIo = Manager as IDpiCommIoClass;

            // typically only null during offline parameter load
            if (commIo.IsNotNull())
            {
                if (IsToDeviceDatalink)
                {
                    links = commIo.ToDeviceDatalinks;
                }
                else
                {
                    links = commIo.ToNetworkDatalinks;
                }
            }

            // The overload below does the real work; passing null links only skips the duplicate
            // check.
            return Validate(value, links);
        }

        /// <summary>
        /// While related to validation the datalinks typically cannot be written
        /// because of differences in write source, such as only-write-on-change-or-boot
        /// </summary>
        public Result CanWrite
        {
            get
            {
                // The parameter's own write permission is checked first, and a failure there is
                // returned before the manager is asked.
                Result result = m_parameter.InstanceCanWrite;
                if (!result.IsSuccess())
                {
                    return result;
                }
                return Manager.CanWrite(this);
            }
        }

        /// <summary>
        /// Order of checks: zero goes straight to the manager, then parameter range and type, then
        /// duplicates among the other datalinks, and finally manager validation of the success
        /// response.
        /// </summary>
        public ValidateResponse<UInt32> Validate(uint value, IEnumerable<IStdDriveDatalinkValue> enabledDatalinks)
        {
            // ReSharper disable PossibleNullReferenceException
            if (value == 0u)
            {
                // Zero means unwired and may repeat across datalinks, so the parameter and
                // duplicate checks are skipped. Without this, every unused link would collide with
                // every other.
                return Manager.Validate(this, value);
            }
            // The raw value is wrapped as parameter data so the parameter's own limits decide
            // whether it is legal.
            var parameterResponse = m_parameter.InstanceValidateInternal(DpiParameterData.Create(value, m_parameter.Descriptor));
            if (!parameterResponse.Result.IsSuccess())
            {
                return new ValidateResponse<uint>(value, parameterResponse.Result, parameterResponse.ValidationErrorType);
            }

            if (enabledDatalinks.IsNotNull())
            {
                foreach (IStdDriveDatalinkValue item in enabledDatalinks)
                {
                    // skip self
                    if (item.RefEquals(this))
                    {
                        continue;
                    }
                    Datum<UInt32> data = item.Data;
                    // if the datalink is set to the same value, fail.
                    // note that this violates the normal pattern of only calling the validating event Validate and then
                    // throwing it out, but since adding the check above and stopping for 0 values, this shouldn't spam a crazy amount
                    if (data.Value == value)
                    {
                        var result = new Result(
                            "two datalinks set to same value",
                            Properties.Resources.DupDatalink_Header,
                            String.Format(CultureInfo.CurrentCulture,
                                          Properties.Resources.DupDatalink_Message,
                                          Description,
                                          item.Description,
                                          data.String));
                        return new ValidateResponse<uint>(value, result, ValidationErrorType.BlockingValidation);
                    }
                }
            }
            // On success the response carries the parameter's side effects, so callers see
            // everything that applying the value would change.
            var validateResponse = new ValidateResponse<UInt32>(value, this.WriteValueLine(value));
            // ReSharper restore PossibleNullReferenceException
            validateResponse.SideEffects.AddRange(parameterResponse.SideEffects);


            Manager.Validate(this, validateResponse);

            return validateResponse;
        }

        public DatumVariantType DataUsage
        {
            [DebuggerStepThrough]
            get { return DatumVariantType.UInt_64; }
        }

        public Datum Minimum
        {
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Certain the InternalValue cannot be null")]
            get
            {
                var data = m_parameter.MinimumInternalData;
                // The minimum and maximum come from the parameter's internal limits, converted
                // with the same routine as live values so they compare in raw units.
                return GetData(data.Default.Value.GetUIntToWrite(), DateTime.MinValue);
            }
        }

        public Datum Maximum
        {
            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Certain the InternalValue cannot be null")]
            get
            {
                var data = m_parameter.MaximumInternalData;
                return GetData(data.Default.Value.GetUIntToWrite(), DateTime.MinValue);
            }
        }
        #endregion

        #region ITrendData Members

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            ulong trendNumber = trendValue.UInt_64;

            // Trend values come in as 64-bit numbers. Anything above UInt32.MaxValue cannot be a
            // datalink value and is rejected rather than truncated.
            if (trendNumber > UInt32.MaxValue)
            {
                data = null;
                return
                    new Result(
                        "cannot get datalink for trend value of: " + Math2.ToDecString(trendNumber));
            }

            data = GetData(unchecked((UInt32)trendNumber), utcTimeStamp);
            return Result.GetSuccessResult();
        }

        #endregion
    }
}
