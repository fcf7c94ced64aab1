namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    using System;
    using System.Diagnostics;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Utilities;

    /// <summary>
    /// One active port mask of the device (logic, port or write mask): one bit per port that the
    /// mask lets through.
    /// </summary>
    class DpiMaskActiveValue : BasicChangingData<PortMaskFlags, IDpiPeripheralPortsClass>, IDpiMaskActiveValue
    {
        private readonly string m_description;

        public DpiMaskActiveValue(IDpiPeripheralPortsClass owner, string pathID, string description)
            : base(owner, pathID)
        {
            m_description = description;
        }

        public override Datum<PortMaskFlags> GetData(PortMaskFlags value, DateTime utcTimeStamp)
        {
            return new Datum<PortMaskFlags>(value, Math2.ToHexString((ushort)value), (ushort)value, utcTimeStamp);
        }

        public override string Description
        {
            [DebuggerStepThrough] get { return m_description; }
        }

        /// <summary>
        /// By default every port is let through.
        /// </summary>
        public override Datum<PortMaskFlags> Default
        {
            get { return GetData((PortMaskFlags)ushort.MaxValue, DateTime.MinValue); }
        }

        public IWritable<PortMaskFlags> WriteSource { get; set; }

        public ValidateResponse<PortMaskFlags> TryGetValue(string valueString)
        {
            ushort mask;
            if (!Math2.TryParseInteger(valueString, out mask))
            {
                return new ValidateResponse<PortMaskFlags>(default(PortMaskFlags), CommonStrings.NotANumberError(valueString));
            }
            return new ValidateResponse<PortMaskFlags>((PortMaskFlags)mask, Result.GetSuccessResult());
        }

        public ValidateResponse<PortMaskFlags> Validate(PortMaskFlags value)
        {
            return Manager.Validate(this, value);
        }

        public Result CanWrite
        {
            get { return Manager.CanWrite(this); }
        }

        public DatumVariantType DataUsage
        {
            get { return DatumVariantType.UInt_64; }
        }

        public Datum Minimum
        {
            get { return GetData((PortMaskFlags)ushort.MinValue, DateTime.MinValue); }
        }

        public Datum Maximum
        {
            get { return GetData((PortMaskFlags)ushort.MaxValue, DateTime.MinValue); }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            data = GetData((PortMaskFlags)(ushort)trendValue.UInt_64, utcTimeStamp);
            return Result.GetSuccessResult();
        }
    }
}
