/*
 * Projects one port's entry from the node's status feedback list onto three views: this DSI status
 * value, the manager's standard-drive CommonStatus and its raw Status. The constructor shares the
 * feedback read source with those views and subscribes to feedback changes. It then runs one
 * immediate sync so the value is current before any change arrives. Each SetData pushes the
 * translated flags and the raw bits onward within the same UpdatedDataSet.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace LORLEVEX.Model.DSI.ControlIo
{
    internal class DsiCommonStatusValue : BasicChangingData<DsiCommonStatuses, IDsiControlIoClass>,
        IDsiCommonStatusValue
    {
        internal const string PathName = "DsiCommonStatus";

        public DsiCommonStatusValue(IDsiControlIoClass manager) : base(manager, PathName)
        {
            ReadSource = Manager.Node.StatusFeedback.ReadSource;

            // Let's share ReadSource with our counterparts
            Manager.CommonStatus.ReadSource = ReadSource;
            Manager.Status.ReadSource = ReadSource;

            m_valueSync = SingleSync.Create(Manager.Node.StatusFeedback, StatusFeedbackUpdated);

            // A temporary UpdatedDataSet scopes this initial sync and is disposed once the sync
            // completes.
            using (var updater = new UpdatedDataSet(Manager.Node))
                StatusFeedbackUpdated(Manager.Node.StatusFeedback.Data, updater);
        }

        #region These are for synchronizing with the Physical node

        private SingleSync m_valueSync;

        private void StatusFeedbackUpdated(Datum<IReadOnlyList<Tuple<DsiCommonStatuses, ushort>>> data, UpdatedDataSet updater)
        {
            var index = Manager.PortNumber;

            // Feedback lists that are too short for the port index are ignored; for example,
            // PortNumber 2 with Count 2 returns without updating anything.
            if (data.Value.Count <= index)
                return;

            var status = data.Value[index].Item1;

            this.SetData(status, data.UtcTimeStamp, updater);
        }
        #endregion

        #region BasicChangingData Overrides

        public override Datum<DsiCommonStatuses> GetData(DsiCommonStatuses value, DateTime utcTimeStamp)
        {
            // The ushort cast cuts the numeric form to 16 bits, which is consistent with the
            // 0xFFFF Maximum.
            return new Datum<DsiCommonStatuses>(value, value.ToString(), (ushort)value, utcTimeStamp);
        }

        public override string Description
        {
            [DebuggerStepThrough]
            get { return Properties.Resources.StatusBits_Desc; }
        }

        /// <summary>
        /// Gets the datum containing the default variant of this <see cref="IChangingData"/> object
        /// </summary>        
        public override Datum<DsiCommonStatuses> Default
        {
            [DebuggerStepThrough]
            get { return GetData((DsiCommonStatuses)0, DateTime.MinValue); }
        }
        #endregion
        #region IDsiCommonStatusValue

        public DatumVariantType DataUsage
        {
            [DebuggerStepThrough]
            get { return DatumVariantType.UInt_64; }
        }

        /// <summary>
        /// Gets the minimum value of T.
        /// </summary>
        public Datum Minimum
        {
            [DebuggerStepThrough]
            get { return GetData((DsiCommonStatuses)0, DateTime.MinValue); }
        }
        /// <summary>
        /// Gets the maximum value of T.
        /// </summary>
        public Datum Maximum
        {
            [DebuggerStepThrough]
            get { return GetData((DsiCommonStatuses)0xFFFF, DateTime.MinValue); }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // The 64-bit trend value is cast straight to the enum, with no range or flag checks.
            data = GetData((DsiCommonStatuses)trendValue.UInt_64, utcTimeStamp);
            return Result.GetSuccessResult();
        }
        #endregion
        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            // The base value is stored before the derived views are updated. Its result is
            // returned whatever those later calls report.
            var result = base.SetData(data, updater);
            var logicalValue = ((Datum<DsiCommonStatuses>)data);
            var stdDrvStatus = GetStdDriveStatus(logicalValue.Value);
            Manager.CommonStatus.SetData(stdDrvStatus, data.UtcTimeStamp, updater);
            // Status receives the unmodified bit pattern, while CommonStatus gets only the
            // translated subset.
            Manager.Status.SetData((uint)logicalValue.Value, data.UtcTimeStamp, updater);
            return result;
        }

        private StdDriveCommonStatuses GetStdDriveStatus(DsiCommonStatuses dpiCommonStatus)
        {
            // Only five flags carry over, and all other DSI bits are dropped. HasFlag is true only
            // when every bit of the DSI flag is set, so Active|Faulted becomes Active|Fault.
            var ret = (StdDriveCommonStatuses)0;

            if (dpiCommonStatus.HasFlag(DsiCommonStatuses.Active))
                ret |= StdDriveCommonStatuses.Active;

            if (dpiCommonStatus.HasFlag(DsiCommonStatuses.Ready))
                ret |= StdDriveCommonStatuses.Ready;

            if (dpiCommonStatus.HasFlag(DsiCommonStatuses.Faulted))
                ret |= StdDriveCommonStatuses.Fault;

            if (dpiCommonStatus.HasFlag(DsiCommonStatuses.CommandForward))
                ret |= StdDriveCommonStatuses.CommandForward;

            if (dpiCommonStatus.HasFlag(DsiCommonStatuses.RotatingForward))
                ret |= StdDriveCommonStatuses.RotatingForward;

            return ret;
        }
    }
}
