/*
 * Holds the drive's raw 32-bit status word as an unsigned number, with its decimal text in the
 * current culture and the same value as the numeric part of each Datum. The trend members cover
 * the full uint range and convert trend samples back into it.
 */
namespace LORLEVEX.Model.StdDrive.ControlIo
{
    using System;
    using System.Diagnostics;

    using Core;
    using Core.UseComm;
    using Utilities;

    public class StdDriveStatusValue : BasicChangingData<uint, IStdDriveControlIoClass>, IStdDriveStatusValue, ISetReadSource
    {
        public StdDriveStatusValue(IStdDriveControlIoClass manager) : base(manager, "StdDriveStatus")
        {
        }

        #region nested types

        /// <summary>
        /// Matches the path ID passed to the base constructor.
        /// </summary>
        public const string PathName = "StdDriveStatus";

        #endregion

        /// <inheritdoc />
        public override Datum<uint> GetData(uint value, DateTime utcTimeStamp)
        {
            return new Datum<uint>(value, value.ToString(System.Globalization.CultureInfo.CurrentCulture), (ulong)value, utcTimeStamp);
        }

        /// <inheritdoc />
        public override string Description
        {
            [DebuggerStepThrough]
            get
            {
                // Uses the same description resource as the common status value.
                return Properties.Resources.Desc_CommonStatusBits;
            }
        }

        /// <inheritdoc />
        public override Datum<uint> Default
        {
            [DebuggerStepThrough]
            get
            {
                // Zero, which is the same value as Minimum, with the earliest possible timestamp.
                return this.GetData(0, DateTime.MinValue);
            }
        }

        #region ITrendData members
        /// <inheritdoc />
        public DatumVariantType DataUsage
        {
            [DebuggerStepThrough]
            get
            {
                return DatumVariantType.UInt_64;
            }
        }

        /// <inheritdoc />
        public Datum Minimum
        {
            [DebuggerStepThrough]
            get
            {
                return this.GetData(uint.MinValue, DateTime.MinValue);
            }
        }

        /// <inheritdoc />
        public Datum Maximum
        {
            [DebuggerStepThrough]
            get
            {
                return this.GetData(uint.MaxValue, DateTime.MinValue);
            }
        }

        /// <inheritdoc />
        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // Trend samples wider than 32 bits are truncated, so 0x100000002 becomes 2.
            data = this.GetData((uint)trendValue.UInt_64, utcTimeStamp);
            return Result.GetSuccessResult();
        }
        #endregion
    }
}
