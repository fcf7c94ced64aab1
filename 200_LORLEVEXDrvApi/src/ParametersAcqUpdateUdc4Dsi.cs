/*
 * Polls a set of DSI parameters through one MultiUpdater on the node and republishes the results
 * as parameter value events on the owning acquisition update. Parameters are resolved from
 * ParameterIDs to items with DeviceAccess.GetParDiag when added or removed, and back to IDs with
 * GetParameter when reported. StartUpdates sets the poll interval and whether all or only changed
 * values are returned, while StopUpdates parks the updater with an infinite interval.
 */
using ZenmeTro;
using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.Parameters;


namespace LORLEVEX.DrvApi {
    internal class ParametersAcqUpdateUdc4Dsi : ZenmeTro.IParametersAcquisition {
        protected internal MultiUpdater TimedUpdates { get; private set; }

        protected internal AcquisitionUpdateUdc4Dsi AcqUpdate { get; private set; }
        protected internal DeviceAccessUdc4Dsi DeviceAccess { get; private set; }

        protected internal ParametersAcqUpdateUdc4Dsi(AcquisitionUpdateUdc4Dsi acqUpdate, INode node) {
            this.AcqUpdate = acqUpdate;
            this.DeviceAccess = acqUpdate.DeviceAccess;
            TimedUpdates = new MultiUpdater(node);
            TimedUpdates.Update += new EventHandler<UpdaterEventArgs>(TimedUpdates_Update);
        }

        internal void Dispose() { TimedUpdates.Close(); }

        private void TimedUpdates_Update(object sender, UpdaterEventArgs e) {
            // Updates arriving after the acquisition update is disposed are dropped.
            if (AcqUpdate.IsDisposed) {
                return;
            }
            var ids = new List<ZenmeTro.ParameterValue_ID>();

            foreach (var rUpdate in e.CurrentUpdates) {
                var ivalue = rUpdate.Data as Utilities.Datum<DsiInternalValue>;
                var parameterInternalValue = rUpdate.ChangingData as IDsiParameterInternalValue;
                ParameterID parameterID;
                // Entries are skipped silently when their data isn't a DsiInternalValue datum,
                // their source isn't a parameter internal value, or their item has no ParameterID.
                if (ivalue != null 
                    && parameterInternalValue != null 
                    && this.DeviceAccess.GetParameter(parameterInternalValue.ParameterItem, out parameterID))
                {
                    Utilities.Datum<DsiScaledValue> svalue = parameterInternalValue.ParameterItem.ConvertInternalToScaled(ivalue, false);
                    ids.Add(new ZenmeTro.ParameterValue_ID(parameterID, svalue.String, ivalue.Value.Value, new ParameterID()));
                }
            }
            // Fires even when no entry qualified, with an empty list.
            AcqUpdate.FireParamUpdate(new ZenmeTro.Parameters_ValIDEventArgs(ids));
        }

        public int StartUpdates(int UpdateRate, ZenmeTro.UpdatePriority Priority) {
            // UpdateRate is in milliseconds, and values past 999 roll into seconds; for example,
            // 1500 gives 1.5 s.
            TimedUpdates.UpdateInterval = new TimeSpan(0, 0, 0, 0, UpdateRate);
            // Only UpdateAllAtRate returns every item each cycle; any other priority reports only
            // changed values.
            if (Priority == ZenmeTro.UpdatePriority.UpdateAllAtRate) {
                TimedUpdates.CallbackData = CallbackData.AllReturned;
            }
            else {
                TimedUpdates.CallbackData = CallbackData.OnlyChanged;
            }

            return 0;
        }

        public int StopUpdates() {
            TimedUpdates.UpdateInterval = System.Threading.Timeout.InfiniteTimeSpan;
            return 0;
        }

        public int AddUpdate(List<ParameterID> ParameterIDs) {
            var rc = 0;
            IDsiParameterItem parItem;
            foreach (var unparsedParameterID in ParameterIDs) {
                // A failed lookup sets rc to -1 but the loop continues, so the valid IDs are still
                // added and the caller can't tell which ones failed.
                if (!DeviceAccess.GetParDiag(unparsedParameterID, out parItem)) {
                    rc = -1;
                } else {
                    TimedUpdates.Items.Add(parItem.InternalValue);
                }
            }
            return rc;
        }

        public int RemoveUpdate(List<ParameterID> ParameterIDs) {
            var rc = 0;
            IDsiParameterItem parItem;
            foreach (var unparsedParameterID in ParameterIDs) {
                // Same partial behaviour as AddUpdate: unresolvable IDs make rc -1 while the rest
                // are still removed.
                if (!DeviceAccess.GetParDiag(unparsedParameterID, out parItem)) {
                    rc = -1;
                } else {
                    TimedUpdates.Items.Remove(parItem.InternalValue);
                }
            }
            return rc;
        }
        public int GetUpdate(out List<ParameterID> ParameterIDs) {
            ParameterIDs = new List<ParameterID>();
            int rc = 0;
            // The foreach casts each item to IDsiParameterInternalValue, the type AddUpdate
            // supplies; an item of another type would throw InvalidCastException.
            foreach (IDsiParameterInternalValue item in TimedUpdates.Items) {
                ParameterID id;
                if (!DeviceAccess.GetParameter(item.ParameterItem, out id)) {
                    rc = -1;
                } else {
                    ParameterIDs.Add(id);
                }
            }
            return rc;
        }
    }
}
