using System;

using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.Parameters
{
    using System;
    using System.Diagnostics;
    using Core;
    using StdDrive.DeviceInfo;

    /// <summary>
    ///     DSI parameter data Internal Value
    /// </summary>
    internal class DsiParameterInternalValue : BasicChangingData<DsiInternalValue, IDsiParametersClass>, IDsiParameterInternalValue
    {
        private IDsiParameterItem m_owner;
        private string m_description;

        /// <summary>
        ///     Returns a string that represents the data object
        /// </summary>
        /// <returns>A string that represents the object</returns>
        public override string ToString()
        {
            // Gives text such as "DSI Par 12 - Speed: Internal Value", built from the owner's
            // instance and name.
            return "DSI Par " + m_owner.Instance + " - " + m_owner.Name + ": Internal Value";
        }

        /// <summary>
        /// Gets the parameter item.
        /// </summary>
        /// <value>The parameter item.</value>
        public IDsiParameterItem ParameterItem
        {
            [DebuggerStepThrough]
            get { return m_owner; }
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DsiParameterInternalValue" /> class.
        /// </summary>
        /// <param name="owner">The owning parameter item.</param>
        /// <param name="pathID">The parameter data ID path.</param>
        /// <param name="description"></param>
        public DsiParameterInternalValue(IDsiParameterItem owner, string pathID, string description)
            : base(owner.Manager, pathID)
        {
            m_owner = owner;
            m_description = description;
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="utcTimeStamp">The UTC time stamp.</param>
        /// <returns>Datum&lt;DsiInternalValue&gt;.</returns>
        public Datum<DsiInternalValue> GetData(ushort value, DateTime utcTimeStamp)
        {
            // The raw value is tagged with the parameter type from the descriptor, and the false
            // flag is passed on to the owner unchanged, just as in the other overloads.
            return m_owner.GetFullInternalData(new DsiInternalValue(value, m_owner.Descriptor.Data.Value.ParameterType), false, utcTimeStamp);
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="utcTimeStamp">The UTC time stamp.</param>
        /// <returns>Datum&lt;DsiInternalValue&gt;.</returns>
        public Datum<DsiInternalValue> GetData(int value, DateTime utcTimeStamp)
        {
            return m_owner.GetFullInternalData(new DsiInternalValue(value, m_owner.Descriptor.Data.Value.ParameterType), false, utcTimeStamp);
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="utcTimeStamp">The UTC time stamp.</param>
        /// <returns>Datum&lt;DsiInternalValue&gt;.</returns>
        public override Datum<DsiInternalValue> GetData(DsiInternalValue value, DateTime utcTimeStamp)
        {
            return m_owner.GetFullInternalData(value, false, utcTimeStamp);
        }

        /// <summary>
        ///     Gets the description of this object
        /// </summary>
        /// <value>The description.</value>
        public override string Description
        {
            get { return m_description; }
        }

        /// <summary>
        ///     Gets the default data.
        /// </summary>
        /// <value>The default value.</value>
        public override Datum<DsiInternalValue> Default
        {
            // The default, minimum and maximum all come from the owning parameter item, so they
            // follow its current descriptor instead of being copied here.
            get { return ParameterItem.DefaultInternalData.Data; }
        }

        /// <summary>
        /// Tries the get value.
        /// </summary>
        /// <param name="valueString">The value string.</param>
        /// <returns>ValueResponse.</returns>
        public ValidateResponse<DsiInternalValue> TryGetValue(string valueString)
        {
            Datum<DsiInternalValue> value;
            // DateTime.MinValue is passed because the parsed datum only serves validation here and
            // needs no real time stamp.
            Result result = m_owner.TryParseInternal(valueString, DateTime.MinValue, out value);
            // When parsing gives no datum, the response carries a null value next to the failed
            // result.
            return new ValidateResponse<DsiInternalValue>(value?.Value, result);
        }

        /// <summary>
        /// Gets or sets the write source.
        /// </summary>
        /// <value>The write source.</value>
        public IWritable<DsiInternalValue> WriteSource { get; set; }

        /// <summary>
        /// Validates the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>ValidateResponse.</returns>
        public ValidateResponse<DsiInternalValue> Validate(DsiInternalValue value)
        {
            // The parameter's own instance checks run first, and any failure is returned without
            // asking the manager.
            var result = m_owner.InstanceValidate(value);
            if (!result.Result.IsSuccess())
            {
                return result;
            }

            return Manager.Validate(this, value);
        }

        /// <summary>
        /// Gets the can write.
        /// </summary>
        /// <value><c>true</c> if this instance can write; otherwise, <c>false</c>.</value>
        public Result CanWrite
        {
            get
            {
                // The parameter item's write check wins over the manager's, the same order that
                // Validate uses.
                var result = ParameterItem.InstanceCanWrite;
                if (!result.IsSuccess())
                {
                    return result;
                }
                return Manager.CanWrite(this);
            }
        }

        /// <summary>
        /// Gets the data usage.
        /// </summary>
        /// <value>The data usage.</value>
        public DatumVariantType DataUsage
        {
            get
            {
                // Short, signed short and value enum types map to a signed long; bit enum and
                // boolean map to an unsigned long, so bit patterns keep their sign bit clear. Any
                // other type falls back to a signed long.
                switch (Data.Value.DataType)
                {
                    case DsiParameterType.UnsignedShort:
                    case DsiParameterType.SignedShort:
                    case DsiParameterType.ValueEnum:
                        return DatumVariantType.Int_64;
                    case DsiParameterType.BitEnum:
                    case DsiParameterType.Boolean:
                        return DatumVariantType.UInt_64;
                }

                return DatumVariantType.Int_64;
            }
        }

        /// <summary>
        /// Gets the minimum.
        /// </summary>
        /// <value>The minimum.</value>
        public Datum Minimum
        {
            get { return ParameterItem.MinimumInternalData.Data; }
        }

        /// <summary>
        /// Gets the maximum.
        /// </summary>
        /// <value>The maximum.</value>
        public Datum Maximum
        {
            get { return ParameterItem.MaximumInternalData.Data; }
        }

        /// <summary>
        /// Tries the get data.
        /// </summary>
        /// <param name="trendValue">The trend value.</param>
        /// <param name="utcTimeStamp">The UTC time stamp.</param>
        /// <param name="data">The data.</param>
        /// <returns><c>true</c> if it succeeds, <c>false</c> otherwise.</returns>
        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // The trend sample is read from its 64-bit integer field and cast to int; values
            // outside the int range wrap. This path always reports success.
            data = GetData(new DsiInternalValue((int)trendValue.Int_64, m_owner.Descriptor.Data.Value.ParameterType), utcTimeStamp);
            return Result.GetSuccessResult();
        }

        /// <summary>
        ///     Sets the current setting of the data.  Also updates the scaled value.
        /// </summary>
        /// <param name="data">Value.</param>
        /// <param name="updater">The updater.</param>
        /// <returns>True if the data was changed</returns>
        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            lock (SyncRoot)
            {
                // Both locks are taken in the same order, this object first and then the scaled
                // value, so the internal and scaled values change together; taking them in the
                // other order elsewhere could deadlock.
                lock (ParameterItem.ScaledValue.SyncRoot)
                {
                    // The base call runs first so that this object's new data is in place before
                    // the scaled value and the instance data are told about it.
                    var change = base.SetData(data, updater);

                    // The scaled value is converted only when the updater reports it as updated
                    // less than this object, so a change that started from the scaled side does
                    // not get converted back and loop between the two.
                    if (updater.HasBeenUpdatedLess(ParameterItem.ScaledValue, this))
                    {
                        IDsiParameterScaledValue sv = ParameterItem.ScaledValue;
                        // The cast assumes the incoming datum carries a DsiInternalValue; any
                        // other datum type throws here.
                        var scaled = ParameterItem.ConvertInternalToScaled((Datum<DsiInternalValue>)data, false);
                        ((IChangingData)sv).SetData(scaled, updater);
                    }

                    // Instance data is notified even when nothing changed, and it gets the change
                    // flag to decide for itself.
                    ParameterItem.AnyInstanceData.InstanceValueUpdated(change, data.UtcTimeStamp, updater);
                    // The device is told about a configuration change only when the value really
                    // changed, so rewriting an equal value sends nothing.
                    if (ParameterItem.IsConfigParameter && change)
                    {
                        ((IStdDriveDeviceInfoClass)((IDsiModuleData)Manager).DeviceInfo).ConfigValueChanged(updater, data.UtcTimeStamp);
                    }
                    return change;
                }
            }
        }
    }
}
