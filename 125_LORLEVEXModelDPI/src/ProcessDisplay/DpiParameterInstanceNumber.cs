/*
 * Exposes the parameter instance number of one process display item as a ushort datum that reports
 * changes through the owner's manager. GetData formats the number with the current culture. The
 * default comes from the parameter number in the owner's full-info default. The trend members
 * cover the full ushort range and rebuild a datum from an unsigned 64-bit trend value.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using System;
using System.Globalization;

namespace LORLEVEX.Model.DPI.ProcessDisplay
{
    internal class DpiParameterInstanceNumber : BasicChangingData<ushort, IDpiProcessDisplayClass>, IParameterInstanceNumber
    {
        private IDpiProcessDisplayItem m_owner;
        public DpiParameterInstanceNumber(IDpiProcessDisplayItem owner, string path)
            : base(owner.Manager, path)
        {
            m_owner = owner;
        }

        public IDpiProcessDisplayItem Owner
        {
            get { return m_owner; }
        }

        #region Implemented Methods
        public override Datum<ushort> GetData(ushort value, DateTime utcTimeStamp)
        {
            // Stores the number as both value and raw value, with its current-culture text, such
            // as "42", for display.
            return new Datum<ushort>(value, value.ToString(CultureInfo.CurrentCulture), value, utcTimeStamp);
        }
        #endregion Implemented Methods

        #region Inherited Methods
        public override string Description
        {
            get
            {
                return string.Format(CultureInfo.CurrentCulture, Properties.Resources.Desc_ProcessDispXParameterInstDescription, Owner.Instance);
            }
        }
        public override Datum<ushort> Default
        {
            get { return GetData(Owner.FullAllInfo.Default.Value.ParameterNumber, DateTime.MinValue); }
        }
        #endregion Inherited Methods

        #region ITrendData Implemented Methods/Properties
        /// <summary>
        /// Trend values travel as unsigned 64-bit numbers, and TryGetData narrows them back to
        /// ushort.
        /// </summary>
        public DatumVariantType DataUsage { get { return DatumVariantType.UInt_64; } }

        public Datum Minimum { get { return GetData(UInt16.MinValue, DateTime.MinValue); } }

        public Datum Maximum { get { return GetData(UInt16.MaxValue, DateTime.MinValue); } }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // The unchecked cast keeps only the low 16 bits, so a trend value of 70000 becomes
            // 4464; the call always reports success.
            data = this.GetData((ushort)trendValue.UInt_64, utcTimeStamp);
            return Result.GetSuccessResult();
        }
        #endregion ITrendData Implemented Methods/Properties        
    }
}
