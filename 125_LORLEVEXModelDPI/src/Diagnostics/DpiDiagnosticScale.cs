/*
 * Provides diagnostic scale settings held as plain 16-bit integers rather than descriptor-based
 * parameter data. The abstract base stores the description and a default built in the constructor,
 * formats values as text plus an Int64 number, and notifies the owner's AnyInstanceData on every
 * SetData. Two subclasses fix the type as signed or unsigned 16-bit. Each supplies its full range
 * and the conversion from trend values.
 */
namespace LORLEVEX.Model.DPI.Diagnostics
{
    using System;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.DPI.BasicParameters;
    using LORLEVEX.Utilities;

    internal abstract class DpiDiagnosticScale<TData> : BasicChangingData<TData, IDpiDiagnosticsClass>,
               IDpiBasicParameterOnOffInfo<TData>     
    {
        private IDpiDiagnosticItem m_owner;
        private string m_description;
        private Datum<TData> m_default;

        public DpiDiagnosticScale(IDpiDiagnosticItem owner, string pathID, string description, TData defaultValue)
            : base(owner.Manager, pathID)
        {
            this.m_owner = owner;
            this.m_description = description;
            // GetData uses no instance field, so the default depends only on the argument; the
            // current Data then starts as that default at DateTime.MinValue.
            this.m_default = this.GetData(defaultValue, DateTime.MinValue);

            this.Data = this.Default.ChangeTime(DateTime.MinValue);
        }

        public IDpiBasicParameterItem ParameterItem
        {
            get { return this.m_owner; }
        }

        public override Datum<TData> GetData(TData value, DateTime utcTimeStamp)
        {
            // Convert.ToInt64 requires TData to be convertible to a 64-bit integer, which matches
            // DataUsage reporting Int_64. For example, a short 25 yields the text "25" and the
            // number 25.
            return new Datum<TData>(value, value.ToString(), Convert.ToInt64(value), utcTimeStamp);
        }

        public override string Description
        {
            get { return this.m_description; }
        }

        public override Datum<TData> Default
        {
            get { return this.m_default; }
        }

        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            bool changed = base.SetData(data, updater);

            // The owner is notified on every write, whether or not the value changed.
            this.ParameterItem.AnyInstanceData.InstanceValueUpdated(changed, data.UtcTimeStamp, updater);

            return changed;
        }

        public DatumVariantType DataUsage
        {
            get { return DatumVariantType.Int_64; }
        }

        public abstract Datum Minimum { get;}

        public abstract Datum Maximum { get; }

        public abstract Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data);

        IDpiBasicParametersClass IDpiBasicParameterItemValue.Manager
        {
            get { return this.Manager; }
        }
    }

    internal class DpiDiagSScaleValue : DpiDiagnosticScale<short>
    {
        public DpiDiagSScaleValue(IDpiDiagnosticItem owner, string pathID, string description, short defaultValue) : base(owner, pathID, description, defaultValue)
        {

        }

        public override Datum Minimum
        {
            // The range is the full Int16 span stamped with DateTime.MinValue, independent of any
            // descriptor.
            get { return new Datum<short>((short)-32768, ((short)(-32768)).ToString(), DateTime.MinValue); }
        }

        public override Datum Maximum
        {
            get { return new Datum<short>((short)32767, ((short)32767).ToString(), DateTime.MinValue); }
        }

        public override Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // The Int_64 is narrowed to 16 bits; in an unchecked context only the low 16 bits
            // survive, so 40000 becomes -25536. Unlike GetData, the resulting datum carries no
            // Int64 number.
            Int16 valueS = (Int16)trendValue.Int_64;
            data = new Datum<Int16>(valueS, valueS.ToString(), utcTimeStamp);
            return Result.GetSuccessResult();
        }
    }

    internal class DpiDiagUScaleValue : DpiDiagnosticScale<UInt16>
    {
        public DpiDiagUScaleValue(IDpiDiagnosticItem owner, string pathID, string description, UInt16 defaultValue) : base(owner, pathID, description, defaultValue)
        {

        }

        public override Datum Minimum
        {
            get { return new Datum<UInt16>((UInt16)0, ((UInt16)(0)).ToString(), DateTime.MinValue); }
        }

        public override Datum Maximum
        {
            get { return new Datum<UInt16>((UInt16)65535, ((UInt16)65535).ToString(), DateTime.MinValue); }
        }

        public override Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // Same narrowing as the signed version: in an unchecked context -1 becomes 65535 and
            // 70000 becomes 4464.
            UInt16 valueU = (UInt16)trendValue.Int_64;
            data = new Datum<UInt16>(valueU, valueU.ToString(), utcTimeStamp);
            return Result.GetSuccessResult();
        }
    }
}
