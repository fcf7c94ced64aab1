/*
 * Exposes a router's network status flags as a changing value whose display text is a bit string
 * of the flags' byte. The numeric value is that same byte, so the trend range runs from 0x00 to
 * 0xFF. The default is no flags set, at DateTime.MinValue. TryGetData turns a trended 64-bit
 * number back into flags by casting it directly to DpiNetworkStatusOptions and always reports
 * success.
 */
namespace LORLEVEX.Model.DPI.Router
{
    using System;
    using Utilities;
    using Core;

    internal class DpiNetworkStatusBits : BasicChangingData<DpiNetworkStatusOptions, IDpiRouterClass>, IDpiNetworkStatusBits
    {
        #region Construction & Destruction ------------------------------------------------------------
        public DpiNetworkStatusBits(IDpiRouterClass owner)
            : base(owner,
                   "NetworkStatusBits")
        { }
        #endregion
	    #region IChangingData<DpiNetworkStatusOptions> ------------------------------------------------------------
        /// <summary>
        /// Both the bit string and the numeric part come from the flags cast to byte, so any bits
        /// above the low eight do not appear in either.
        /// </summary>
        public override Datum<DpiNetworkStatusOptions> GetData(DpiNetworkStatusOptions value, DateTime utcTimeStamp)
        {
            return new Datum<DpiNetworkStatusOptions>(value,
                                           Math2.ToBitString((byte)value),
                                           (byte)value,
                                           utcTimeStamp);
        }
	    public override String Description
        {
            get { return Properties.Resources.Desc_RouterNetworkStatus; }
        }
        public override Datum<DpiNetworkStatusOptions> Default
        {
            get { return GetData((DpiNetworkStatusOptions)0x00, DateTime.MinValue); }
        }
        #endregion
        #region ITrendData ------------------------------------------------------------
        public DatumVariantType DataUsage { get { return DatumVariantType.UInt_64; } }
        public Datum Minimum { get { return GetData((DpiNetworkStatusOptions)0x00, DateTime.MinValue); } }
        public Datum Maximum { get { return GetData((DpiNetworkStatusOptions)0xFF, DateTime.MinValue); } }
        public Result TryGetData(DatumVariant trendValue,
                                 DateTime utcTimeStamp,
                                 out Datum data)
        {
            data = GetData((DpiNetworkStatusOptions)trendValue.UInt_64, utcTimeStamp);
            return Result.GetSuccessResult();
        }
        #endregion
    }
}
