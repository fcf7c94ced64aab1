/*
 * Tracks a CRC of the device's nonvolatile storage together with a validity flag. IsSupported
 * answers support and, as a side effect, records whether the CRC is the 32-bit kind. Description
 * uses that record to choose between 32-bit and 16-bit text, so Is32Bit is current only after
 * IsSupported has been read past the base check. UpdateIsValid swaps the validity flag while
 * keeping the stored CRC number.
 */
using System.Globalization;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
	internal class DpiNvsCrcValue : BasicChangingData<CrcValue, IDpiDeviceInfoClass>, IDpiNvsCrcValue
	{
        public const string PathName = "NvsCrc";

        /// <summary>
        /// Set from outside this class. When true, IsSupported reports support even when no
        /// documented CRC is available.
        /// </summary>
        internal bool KnownGoodChecksum { get; set; }

		public DpiNvsCrcValue(IDpiDeviceInfoClass manager) : base(manager, PathName)
        {
            // Minimum and Maximum are fixed here. Minimum copies Default (CRC 0, invalid); Maximum
            // is UInt32.MaxValue with a MinValue timestamp.
            Minimum = Default;
            Maximum = GetData(new CrcValue(System.UInt32.MaxValue, false),System.DateTime.MinValue);
        }

        #region [ IChangingData Overrides ]

        public override bool IsSupported
        {
            get
            {
                if (!base.IsSupported)
                    return false;

                // This is the only assignment of m_is32Bit, so it stays false when base support
                // fails.
                m_is32Bit = Manager.ExtendedSupportBits.ConstantOptions.HasFlag(DpiProductExtendedSupportOptions.NvsCrc);

                if (m_is32Bit)
                    return true;

                var configClass = Manager.Owner.Config;
                // Failing the extended bit, support is granted when the config class is supported
                // and its descriptor has CompliesWv2_02.
                var w32Supported = configClass.IsSupported && configClass.Descriptor.HasFlag(DpiConfigClassDescriptor.CompliesWv2_02);
                if (w32Supported)
                    return true;

                // for NVS with no CRC support, we bypassed communication on the way in
                // to layer drives we observed "undocumented" dynamic crc on raw nvs data
                // because this is not documented, it shouldn't be exposed as a 32-bit CRC, since it is known to be volatile
                // but we should certainly use it to determine stable known good and report validity
                if (KnownGoodChecksum)
                    return true;

                return false;
            }
        }

        #endregion

        private bool m_is32Bit;
        public bool Is32Bit
        {
            get { return m_is32Bit; }
        }

        public void UpdateIsValid(bool isValid, System.DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            // Takes the manager's lock and then this value's lock; other code that takes both
            // locks should keep this order.
            lock (Manager.SyncRoot)
                lock (SyncRoot)
                {
                    var oldValue = Data;
                    // Keeps the old CRC number, oldValue.Value.Value, and replaces only the
                    // validity flag and the timestamp.
                    var newValue = GetData(new CrcValue(oldValue.Value.Value, isValid), utcTimeStamp);
                    if (!ReferenceEquals(newValue,oldValue))
                        SetData(newValue, updater);
                }
        }

		#region [ IChangingData Overloads ]

		public override Datum<CrcValue> GetData(CrcValue value, System.DateTime utcTimeStamp)
		{
			// Both the text and the numeric form come from the CRC number alone; validity does not
			// appear in either.
			return new Datum<CrcValue>(value, value.Value.ToString(CultureInfo.CurrentCulture), value.Value, utcTimeStamp);
		}

		public override Datum<CrcValue> Default
		{
			get { return GetData(new CrcValue(0, false)); }
		}

		public override string Description
		{
			get { return Is32Bit ? LORLEVEX.Model.DPI.Properties.Resources.Desc_Crc32 : LORLEVEX.Model.DPI.Properties.Resources.Desc_Crc16; }
		}
        #endregion

        #region [ ITrendData Implementation ]

		public DatumVariantType DataUsage
		{
			get { return DatumVariantType.Int_64; }
		}

        public Datum Maximum { get; private set; }

        public Datum Minimum { get; private set; }

		public Result TryGetData(DatumVariant trendValue, System.DateTime utcTimeStamp, out Datum data)
		{
			// The 64-bit trend value is truncated to 32 bits, and rebuilt trend data is always
			// marked invalid.
			var value = (uint)trendValue.UInt_64;
			data = new Datum<CrcValue>(new CrcValue(value, false), value.ToString(CultureInfo.CurrentCulture), value, utcTimeStamp);
			return Result.GetSuccessResult();
		}
		#endregion
    }
}
