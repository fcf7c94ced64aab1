/*
 * Presents the 16-bit parameter checksum of the parameter class under "ParameterChecksum", also
 * usable as trend data. Each Datum carries the number, its localized text from
 * Math2.ToLocalString, and the number again. Trend values arrive as 64-bit variants and are
 * narrowed to 16 bits, and the trend range runs from 0 to 65535.
 */
using System;

using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Parameters
{
    class DpiNvsParameterChecksumValue : BasicChangingData<UInt16, IDpiParametersClass>, IDpiNvsParameterChecksumValue
    {
        public const string PathName = "ParameterChecksum";

        /// <summary>
        /// Takes the concrete DpiParametersClass, not the interface.
        /// </summary>
        public DpiNvsParameterChecksumValue(DpiParametersClass owner)
            : base(owner, PathName)
        { }

        public override Datum<UInt16> GetData(UInt16 value, DateTime utcTimeStamp)
        {
            return new Datum<UInt16>(value, Math2.ToLocalString(value), value, utcTimeStamp);
        }

        public override Datum<UInt16> Default
        {
            get 
            {
                // The default checksum is zero, stamped DateTime.MinValue.
                return GetData(default(UInt16), DateTime.MinValue); 
            }
        }

        public override string Description
        {
            get 
            {
                return LORLEVEX.Model.DPI.Properties.Resources.Desc_ParameterChecksum;
            }
        }

        #region ITrendData Members

        public DatumVariantType DataUsage
        {
            get { return DatumVariantType.UInt_64 /*UInt16 isn't in the types, but it can handle it*/; }
        }

        public Datum Maximum
        {
            // Upper trend bound is UInt16.MaxValue, 65535.
            get { return GetData(UInt16.MaxValue, DateTime.MinValue); }
        }

        public Datum Minimum
        {
            get { return GetData(UInt16.MinValue, DateTime.MinValue); }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // Only the low 16 bits survive the cast; in an unchecked context 65536 becomes 0.
            UInt16 value = (UInt16)trendValue.UInt_64;
            data = GetData(value, utcTimeStamp);
            // Success is returned for every input.
            return Result.GetSuccessResult();
        }

        #endregion
    }
}
