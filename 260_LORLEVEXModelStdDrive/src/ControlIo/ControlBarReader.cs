/*
 * Reads the control bar layout for a drive: it first reads the drive's series number, then looks
 * up the control bar info for that series. If none is found, it falls back to the owner's default
 * and stores the timestamped result in the update set. BeginRead runs this work on a long-running
 * task and reports back through a callback, while Read runs it on the caller's thread.
 */
namespace LORLEVEX.Model.StdDrive.ControlIo
{
    using System;
    using System.Diagnostics;

    using Core;
    using Utilities;

    internal class ControlBarReader : ILongReadable
    {
        private IStdDriveControlBarValue m_owner;

        public ControlBarReader(IStdDriveControlBarValue owner)
        {
            m_owner = owner;
        }
        public async void BeginRead(UpdatedDataSet updater, object userToken, Action<Response<UpdatedDataSet>> callback)
        {
            Guard.ArgumentNotNull(callback, "callback");
            Result result;
            using (TaskToken token = new TaskToken())
            {
                // The token is disposed when the using block ends, so it lives only as long as the
                // awaited read. AsResult turns the task's outcome into the Result passed to the
                // callback.
                result = await LongTask.StartAction(new Action<TaskToken, UpdatedDataSet>((t, u) => this.PerformRead(token, u)), token, updater).AsResult(false);
            }
            callback(new Response<UpdatedDataSet>(userToken, result, updater, updater[m_owner].Data.UtcTimeStamp));
        }

        public void Read(TaskToken token, UpdatedDataSet updater)
        {
            this.PerformRead(token, updater);
        }

        public uint MessageRatio { [DebuggerStepThrough] get { return 2; } }

        private void PerformRead(TaskToken token, UpdatedDataSet updater)
        {
            Result result = Result.GetSuccessResult();
            DateTime timestamp = DateTime.MinValue;

            // The series number must be read before the lookup below, which uses its value as the
            // key.
            m_owner.Manager.DeviceInfo.SeriesNumber.OpeningRead(token);

            IStdDriveControlBarInfo info = StdDriveControlBarInfo.GetControlBarInfo(m_owner.Manager.Owner, m_owner.Manager.DeviceInfo.SeriesNumber.Data.Value);
            // A null lookup means no control bar is known for this series, so the owner's default
            // layout is used instead.
            if (info == null)
            {
                info = m_owner.Default.Value;
            }

            timestamp = DateTime.UtcNow;
            Datum<IStdDriveControlBarInfo> data = m_owner.GetData(info, timestamp);

            m_owner.SetData(data, updater);
        }
    }
}
