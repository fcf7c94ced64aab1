/*
 * Represents one numbered entry of the device fault buffer as a value made of a fault code and
 * fault text, and turns such values into datums for display and for trending. GetData is the
 * single place that builds datums: the text comes from FaultText, and the numeric part is the code
 * cast to ushort and widened to ulong. Default, Minimum, Maximum and TryGetData all build their
 * results through it, so they share that layout.
 */
using System;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.StatusEvent;
using LORLEVEX.Model.DSI.Properties;

namespace LORLEVEX.Model.DSI.Faults
{
    internal class DsiFault : BasicChangingData<DsiFaultData,IDsiFaultsClass>, IDsiFault, ITrendData
    {
        #region Properties
        public ushort FaultNumber
        {
            get;
            private set;
        }
        #endregion Properties

        #region Construction and Destruction
        /// <summary>
        /// Constructor used for making the DsiFaults in DsiFaultsClass
        /// </summary>
        public DsiFault(IDsiFaultsClass owner, ushort faultNumber)
            : base(owner, "FaultInfo_" + faultNumber.ToDecString())
        {
            FaultNumber = faultNumber;
        }
        #endregion Construction and Destruction

        #region IData

        public override Datum<DsiFaultData> GetData(DsiFaultData value, DateTime utcTimeStamp)
        {
            // For example, code 5 gives the numeric value 5 with FaultText as the display string;
            // the cast through ushort keeps only the low 16 bits of the code.
            return new Datum<DsiFaultData>(value, value.FaultText, (ulong)(ushort)value.Code, utcTimeStamp);
        }

        public override String Description
        {
            get
            {
                return string.Format(CultureInfo.CurrentCulture, Resources.FaultDescription, FaultNumber);
            }
        }

        public override Datum<DsiFaultData> Default
        {
            get
            {
                return GetData(new DsiFaultData(DsiFaultCode.NoFault, ((ushort)0).ToString(CultureInfo.CurrentCulture)), DateTime.MinValue);
            }
        }

        #endregion IData

        #region ITrendData

        public DatumVariantType DataUsage
        {
            get { return DatumVariantType.UInt_64; }
        }

        public Datum Minimum
        {
            get
            {
                // Remember that DsiFaultCode is casted to ushort when we get the data.
                return GetData(new DsiFaultData(DsiFaultCode.NoFault, ((ushort)0).ToString(CultureInfo.CurrentCulture)), DateTime.MinValue);
            }
        }

        public Datum Maximum
        {
            get
            {
                // Remember that DsiFaultCode is casted to ushort when we get the data.
                return GetData(new DsiFaultData((DsiFaultCode)UInt16.MaxValue, ((ushort)UInt16.MaxValue).ToString(CultureInfo.CurrentCulture)), DateTime.MinValue);
            }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // Trend values up to 65535 come back with the same code; for larger ones the code
            // keeps only the low 16 bits while the text shows the full number. Success is returned
            // unconditionally.
            data = GetData(new DsiFaultData((DsiFaultCode)(ushort)trendValue.UInt_64, trendValue.UInt_64.ToString(CultureInfo.CurrentCulture)), utcTimeStamp);
            return Result.GetSuccessResult();
        }
        #endregion ITrendData
    }
}
