// Stands in for a connected drive's data acquisition (the host's polled parameter updates): it
// reads the listed parameters from the stand-in drive at the asked rate, on a timer thread, and
// reports them in ParametersUpdate (every time, or only when a value changed for UpdateOnChange),
// each with link parameter 0 (the stand-in drives have no links).
using System;
using System.Collections.Generic;
using System.Threading;
using ZenmeTro;

namespace DriveStandIn
{
    public partial class StandInAcquisition : AcquisitionUpdate, IParametersAcquisition
    {
        private readonly StandInDrive drive;
        private readonly List<ParameterID> ids = new List<ParameterID>();
        private readonly Dictionary<ParameterID, int> last = new Dictionary<ParameterID, int>();
        private UpdatePriority priority;
        private Timer timer;

        public StandInAcquisition(StandInDrive drive, CommLostEventHandler commLost) : base(drive, commLost)
        {
            this.drive = drive;
        }

        public override IParametersAcquisition Parameters { get { return this; } }
        public override StatusAcquisitionCollection Status { get { return status ?? (status = new StandInStatusCollection(this, drive)); } }
        public override ControlAcquisitionCollection Control { get { return null; } }

        public int StartUpdates(int UpdateRate, UpdatePriority Priority)
        {
            // A handler may restart the updates from the timer thread while another reading is
            // reported: the lock keeps one timer. The first reading comes after one period, as a
            // polled drive answers after its first cycle.
            lock (ids)
            {
                StopUpdates();
                priority = Priority;
                int rate = Math.Max(UpdateRate, 10);
                timer = new Timer(s => Poll(), null, rate, rate);
            }
            return StandInDrive.NoError;
        }

        public int StopUpdates()
        {
            lock (ids)
            {
                if (timer != null) timer.Dispose();
                timer = null;
            }
            return StandInDrive.NoError;
        }

        public int AddUpdate(List<ParameterID> ParameterIDs)
        {
            lock (ids) ids.AddRange(ParameterIDs);
            return StandInDrive.NoError;
        }

        public int RemoveUpdate(List<ParameterID> ParameterIDs)
        {
            lock (ids) ids.RemoveAll(id => ParameterIDs.Exists(r => r.Port == id.Port && r.Number == id.Number));
            return StandInDrive.NoError;
        }

        public int GetUpdate(out List<ParameterID> ParameterIDs)
        {
            lock (ids) ParameterIDs = new List<ParameterID>(ids);
            return StandInDrive.NoError;
        }

        private void Poll()
        {
            var values = new List<ParameterValue_ID>();
            bool changed = false;
            lock (ids)
            {
                foreach (ParameterID id in ids)
                {
                    int value;
                    string text;
                    if (drive.GetParameterValue(id.Port, id.Number, out value) != StandInDrive.NoError) continue;
                    drive.ConvertParameterInternalValueToEngineer(id.Port, id.Number, value, out text);
                    int before;
                    changed |= !last.TryGetValue(id, out before) || before != value;
                    last[id] = value;
                    values.Add(new ParameterValue_ID(id, text, value, new ParameterID(id.Port, 0, ParameterType.RealParameter)));
                }
            }
            if (changed || priority != UpdatePriority.UpdateOnChange) OnParametersUpdate(new Parameters_ValIDEventArgs(values));
        }

        public override void Dispose()
        {
            StopUpdates();
            base.Dispose();
        }
    }
}
