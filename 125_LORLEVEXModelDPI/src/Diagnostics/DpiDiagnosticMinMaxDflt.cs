/*
 * Holds one minimum, maximum or default setting of a diagnostic item, in either internal or scaled
 * form, and hands all value building to the owning item. The constructor builds the default
 * through GetData and makes it the current data. GetData and TryGetData route through the owner's
 * GetFullInternalData or GetFullScaledData, chosen by the internal flag, and ReloadLanguage reuses
 * GetData. Minimum and Maximum derive the type's range from the owner's descriptor on each access.
 * Every SetData also reports to the owner's AnyInstanceData, whether or not the value changed.
 */
namespace LORLEVEX.Model.DPI.Diagnostics
{
    using System;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.DPI.BasicParameters;
    using LORLEVEX.Utilities;

    internal class DpiDiagnosticMinMaxDflt : BasicChangingData<DpiParameterData, IDpiDiagnosticsClass>, IDpiBasicParameterOnOffInfo<DpiParameterData>
               
    {
        /// <summary>
        /// Owning item; value construction, conversion and range lookup are all delegated to it.
        /// </summary>
        private IDpiDiagnosticItem m_owner;
        /// <summary>
        /// True when this instance carries internal values; false selects the scaled path in
        /// GetData, Minimum, Maximum and TryGetData.
        /// </summary>
        private bool m_IsInternal;
        /// <summary>
        /// Passed unchanged to every owner call, so the owner builds data for this instance's slot.
        /// </summary>
        private MMDVType m_mmdType;
        private string m_description;
        /// <summary>
        /// Built once in the constructor and returned by Default on every access.
        /// </summary>
        private Datum<DpiParameterData> m_default;

        public DpiDiagnosticMinMaxDflt(IDpiDiagnosticItem owner, bool isInternal, MMDVType mmdType, string pathID, string description, DpiParameterData parameterData)
            : base(owner.Manager, pathID)
        {
            this.m_owner = owner;
            this.m_IsInternal = isInternal;
            this.m_mmdType = mmdType;
            this.m_description = description;

            // GetData reads m_owner, m_IsInternal and m_mmdType, so the assignments above must
            // come first; moving this line earlier would build the default from unset fields.
            this.m_default = this.GetData(parameterData, DateTime.MinValue);

            this.DataUsage = parameterData.DataUsage;

            // The initial current value is the default, stamped with DateTime.MinValue.
            this.Data = this.Default.ChangeTime(DateTime.MinValue);
        }

        public void ReloadLanguage()
        {
            lock (this.SyncRoot)
            {
                // Value and timestamp are read and written back under SyncRoot, so no concurrent
                // update taking the same lock can slip in between the two steps.
                Datum<DpiParameterData> data = this.Data;
                // Re-running GetData keeps the value and timestamp but recomputes everything the
                // owner derives from them.
                this.Data = this.GetData(data.Value, data.UtcTimeStamp);
            }
        }

        public IDpiBasicParameterItem ParameterItem
        {
            get { return this.m_owner; }
        }

        public override Datum<DpiParameterData> GetData(DpiParameterData value, DateTime utcTimeStamp)
        {
            if (this.m_IsInternal)
            {
                return this.ParameterItem.GetFullInternalData(value, this.m_mmdType, utcTimeStamp);
            }
            else
            {
                return this.ParameterItem.GetFullScaledData(value, this.m_mmdType, utcTimeStamp);
            }
        }

        public override string Description
        {
            get { return this.m_description; }
        }

        public override Datum<DpiParameterData> Default
        {
            get { return this.m_default; }
        }

        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            bool changed = base.SetData(data, updater);

            // The owner is notified on every call along with the changed flag, so unchanged writes
            // still reach it with their timestamp.
            this.ParameterItem.AnyInstanceData.InstanceValueUpdated(changed, data.UtcTimeStamp, updater);

            return changed;
        }

        public DatumVariantType DataUsage { get; private set; }


        public Datum Minimum
        {
            get
            {
                DpiParameterData value;
                // Computed on each access, not cached: the parameter type from the descriptor
                // picks the lowest raw value, and the SignType flag chooses between the signed and
                // unsigned bound.
                switch (((DpiParameterDescriptor)this.m_owner.Descriptor).ParameterType())
                {
                    case DpiParameterType.Byte:
                        if (m_owner.Descriptor.HasFlag(DpiDiagnosticDescriptor.SignType))
                        {
                            // 0xFFFFFF80 is -128 written as a 32-bit two's-complement pattern;
                            // likewise 0xFFFF8000 is -32768 and 0x80000000 is Int32.MinValue.
                            value = this.m_owner.GetInternalValue(0xFFFFFF80U);
                        }
                        else
                        {
                            value = this.m_owner.GetInternalValue(0U);
                        }
                        break;

                    case DpiParameterType.Int16:
                        if (m_owner.Descriptor.HasFlag(DpiDiagnosticDescriptor.SignType))
                        {
                            value = this.m_owner.GetInternalValue(0xFFFF8000U);
                        }
                        else
                        {
                            value = this.m_owner.GetInternalValue(0U);
                        }
                        break;

                    case DpiParameterType.Int32:
                        if (m_owner.Descriptor.HasFlag(DpiDiagnosticDescriptor.SignType))
                        {
                            value = this.m_owner.GetInternalValue(0x80000000U);
                        }
                        else
                        {
                            value = this.m_owner.GetInternalValue(0U);
                        }
                        break;

                    case DpiParameterType.Single:
                        value = this.m_owner.GetInternalValue(Single.MinValue);
                        break;

                    case DpiParameterType.Invalid:
                    // Invalid, Bool_16, Bool_32 and any other unlisted type land here and get a
                    // minimum of 0.
                    default:
                        value = this.m_owner.GetInternalValue(0U);
                        break;
                }

                // The raw bound is first wrapped as internal data with a MinValue timestamp. Only
                // for a scaled instance is it then converted, so scaling always starts from the
                // internal bound.
                Datum<DpiParameterData> datum =
                    this.m_owner.GetFullInternalData(value, this.m_mmdType, DateTime.MinValue);

                if (this.m_IsInternal)
                {
                    return datum;
                }
                else
                {
                    Datum<DpiParameterData> result =
                        this.m_owner.ConvertInternalToScaled(datum, this.m_mmdType);

                    return result;
                }
            }
        }

        public Datum Maximum
        {
            get
            {
                DpiParameterData value;
                // Mirrors Minimum: signed types take the positive limit (0x7F, 0x7FFF,
                // 0x7FFFFFFF), and unsigned ones take the all-ones pattern of their width.
                switch (((DpiParameterDescriptor)this.m_owner.Descriptor).ParameterType())
                {
                    case DpiParameterType.Byte:
                        if (m_owner.Descriptor.HasFlag(DpiDiagnosticDescriptor.SignType))
                        {
                            value = this.m_owner.GetInternalValue(0x7FU);
                        }
                        else
                        {
                            value = this.m_owner.GetInternalValue(0xFFU);
                        }
                        break;

                    case DpiParameterType.Int16:
                        if (m_owner.Descriptor.HasFlag(DpiDiagnosticDescriptor.SignType))
                        {
                            value = this.m_owner.GetInternalValue(0x7FFFU);
                        }
                        else
                        {
                            value = this.m_owner.GetInternalValue(0xFFFFU);
                        }
                        break;

                    case DpiParameterType.Int32:
                        if (m_owner.Descriptor.HasFlag(DpiDiagnosticDescriptor.SignType))
                        {
                            value = this.m_owner.GetInternalValue(0x7FFFFFFFU);
                        }
                        else
                        {
                            value = this.m_owner.GetInternalValue(0xFFFFFFFFU);
                        }
                        break;

                    case DpiParameterType.Single:
                        value = this.m_owner.GetInternalValue(Single.MaxValue);
                        break;

                    // The two bool types, which Minimum leaves to its default branch of 0, get the
                    // full 16- or 32-bit all-ones pattern here.
                    case DpiParameterType.Bool_16:
                        value = this.m_owner.GetInternalValue(0xFFFFU);
                        break;

                    case DpiParameterType.Bool_32:
                        value = this.m_owner.GetInternalValue(0xFFFFFFFFU);
                        break;

                    case DpiParameterType.Invalid:
                    // Invalid and unlisted types fall back to 0xFF, the unsigned byte maximum.
                    default:
                        value = this.m_owner.GetInternalValue(0xFFU);
                        break;
                }

                Datum<DpiParameterData> datum =
                    this.m_owner.GetFullInternalData(value, this.m_mmdType, DateTime.MinValue);

                if (this.m_IsInternal)
                {
                    return datum;
                }
                else
                {
                    Datum<DpiParameterData> result =
                        this.m_owner.ConvertInternalToScaled(datum, this.m_mmdType);

                    return result;
                }
            }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            DpiParameterData parameterData;
            // The internal flag decides how the trend value is read: Create for internal values
            // and CreateScaled for scaled ones, each followed by the matching owner call.
            if (this.m_IsInternal)
            {
                parameterData = DpiParameterData.Create(trendValue, (DpiParameterDescriptor)this.m_owner.Descriptor);

                data = this.m_owner.GetFullInternalData(parameterData, this.m_mmdType, utcTimeStamp);
            }
            else
            {
                parameterData = DpiParameterData.CreateScaled(trendValue, (DpiParameterDescriptor)this.m_owner.Descriptor);
                data = this.m_owner.GetFullScaledData(parameterData, this.m_mmdType, utcTimeStamp);
            }

            // Success is returned on every path, and no range check is made against Minimum or
            // Maximum.
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Explicit implementation that exposes the inherited Manager through the parameter-level
        /// interface.
        /// </summary>
        IDpiBasicParametersClass IDpiBasicParameterItemValue.Manager
        {
            get { return this.Manager; }
        }
    }
}
