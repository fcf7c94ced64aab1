/*
 * Stores the series as a byte but displays it as a letter, where 1 is A and 26 is Z. The default
 * comes from Initialize, and the trend members limit the range to those 26 letters. The control
 * bar reader uses this value to choose a layout.
 */
namespace LORLEVEX.Model.StdDrive.DeviceInfo.ClassTypes
{
    using System;
    using System.Diagnostics;

    using Core;
    using Core.UseComm;
    using Utilities;

    /// <summary>
    /// Holds the drive's series number.
    /// </summary>
    public class StdDriveSeriesNumberValue : BasicChangingData<byte, IStdDriveDeviceInfoClass>, IStdDriveSeriesNumber
    {
        #region Fields

        /// <summary>
        /// Zero until Initialize is called, in which case Default shows the character 64, '@', just
        /// before 'A'.
        /// </summary>
        private byte m_defaultSeriesNumber;

        #endregion

        #region Constructors

        public StdDriveSeriesNumberValue(IStdDriveDeviceInfoClass owner)
            : base(owner, "SeriesNumber")
        {
        }
        #endregion

        #region Methods

        public void Initialize(byte defaultSeriesNumber)
        {
            m_defaultSeriesNumber = defaultSeriesNumber;
        }

        #endregion

        #region nested types

        public const string PathName = "SeriesNumber";

        #endregion

        #region overridden

        /// <inheritdoc/>
        public override Datum<byte> Default
        {
            [DebuggerStepThrough]
            get
            {
                return this.GetData(m_defaultSeriesNumber, DateTime.MinValue);
            }
        }

        /// <inheritdoc/>
        public override string Description
        {
            [DebuggerStepThrough]
            get
            {
                return Properties.Resources.Desc_SeriesNumber;
            }
        }

        /// <inheritdoc/>
        public override Datum<byte> GetData(byte value, DateTime utcTimeStamp)
        {
            // Adds the value to 64, so 1 gives 'A', 3 gives 'C' and 26 gives 'Z'. Values outside 1
            // to 26 give other characters.
            char sat = (char)(64 + value);
            return new Datum<byte>(value, sat.ToString(System.Globalization.CultureInfo.InvariantCulture), utcTimeStamp);
        }

        #endregion

        #region ITrendData members

        /// <inheritdoc/>
        public DatumVariantType DataUsage
        {
            [DebuggerStepThrough]
            get
            {
                return DatumVariantType.Int_64;
            }
        }

        /// <inheritdoc/>
        public Datum Maximum
        {
            [DebuggerStepThrough]
            get
            {
                return this.GetData((byte)26, DateTime.MinValue);
            }
        }

        /// <inheritdoc/>
        public Datum Minimum
        {
            [DebuggerStepThrough]
            get
            {
                return this.GetData((byte)1, DateTime.MinValue);
            }
        }

        /// <inheritdoc/>
        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // Trend samples are signed 64-bit and the cast keeps only the low eight bits. For
            // example, 257 becomes 1 and shows as 'A'.
            data = this.GetData((byte)trendValue.Int_64, utcTimeStamp);
            return Result.GetSuccessResult();
        }

        #endregion

    }
}
