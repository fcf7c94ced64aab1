/*
 * Holds the drive's common status bits as a flags value limited to 16 bits. Each Datum carries the
 * flags as text and as a number, and the trend members map that number back and forth. When a new
 * value is stored, a change in the Active flag between the previous and current data tells the
 * update set to refresh write permissions.
 */
namespace LORLEVEX.Model.StdDrive.ControlIo
{
    using System;
    using System.Diagnostics;

    using Core;
    using Utilities;

    public class StdDriveCommonStatusValue : BasicChangingData<StdDriveCommonStatuses, IStdDriveControlIoClass>, IStdDriveCommonStatusValue, ISetReadSource
    {
        public StdDriveCommonStatusValue(IStdDriveControlIoClass manager) : base(manager, "StdDriveCommonStatus")
        {
        }

        #region nested types

        public const string PathName = "StdDriveCommonStatus";

        #endregion

        /// <inheritdoc />
        public override Datum<StdDriveCommonStatuses> GetData(StdDriveCommonStatuses value, DateTime utcTimeStamp)
        {
            // The cast through ushort keeps only the low 16 bits in the numeric part. The text
            // comes from the enum's ToString.
            return new Datum<StdDriveCommonStatuses>(value, value.ToString(), (long)(ushort)value, utcTimeStamp);
        }

        /// <inheritdoc />
        public override string Description
        {
            [DebuggerStepThrough]
            get
            {
                return Properties.Resources.Desc_CommonStatusBits;
            }
        }

        /// <inheritdoc />
        public override Datum<StdDriveCommonStatuses> Default
        {
            [DebuggerStepThrough]
            get
            {
                // Zero means no status bit is set, which is the same value Minimum uses.
                return this.GetData((StdDriveCommonStatuses)0, DateTime.MinValue);
            }
        }
        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            // The comparison below reads the entry the update set holds for this value. When it
            // has none, only the base result is returned.
            bool update = base.SetData(data, updater);

            UpdateInfo info;
            if (updater.TryGetValue(this, out info))
            {
                StdDriveCommonStatuses previousValue = ((Datum<StdDriveCommonStatuses>)info.PreviousData).Value ;
                StdDriveCommonStatuses currentValue = ((Datum<StdDriveCommonStatuses>)info.Data).Value;
                var previouslyActive = previousValue.HasFlag(StdDriveCommonStatuses.Active);
                var currentlyActive = currentValue.HasFlag(StdDriveCommonStatuses.Active);

                // Only a change in Active matters. For example, Active set before and cleared now
                // raises RefreshCanWrite, while changes to other bits alone do not.
                if (previouslyActive != currentlyActive)
                {
                    updater.RefreshCanWrite = true;
                }
            }

            return update;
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
                return this.GetData((StdDriveCommonStatuses)0, DateTime.MinValue);
            }
        }

        /// <inheritdoc />
        public Datum Maximum
        {
            [DebuggerStepThrough]
            get
            {
                // All 16 bits set marks the upper end of the trend range.
                return this.GetData((StdDriveCommonStatuses)ushort.MaxValue, DateTime.MinValue);
            }
        }

        /// <inheritdoc />
        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // Trend values wider than 16 bits are truncated, so 0x10005 becomes 0x0005.
            data = this.GetData((StdDriveCommonStatuses)(ushort)trendValue.UInt_64, utcTimeStamp);
            return Result.GetSuccessResult();
        }
        #endregion
    }
}
