/*
 * Configures a function block that needs at least two inputs and can be bound to one restart
 * block. Setting SelectedRestart writes this block's instance ID into the restart's parameters and
 * subscribes to that restart's delete event. Clearing the selection resets those parameters and
 * removes the subscription. SetConfigData restores the selection after the base parameters load,
 * and RestartList offers the available restarts, grouped around the current one.
 */
using System.Windows.Data;
using TORLELIX.SLE.Globalization;
using R_SLE = TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    public class LLBFunctionWithRestartConfigVM : LLBParamsConfigVM
    {
        /// <summary>
        /// The bound restart, or null. Change it only through SelectedRestart so the delete
        /// subscription and the restart's parameters stay in step.
        /// </summary>
        private FunctionBlockItemVm selectedRestartVm_;

        public LLBFunctionWithRestartConfigVM(FunctionBlockVM parent)
            : base(parent) { }

        /// <summary>
        /// This block accepts no fewer than two inputs.
        /// </summary>
        protected override int MinInputCount
        { get { return 2; } }

        protected override void OnFunctionBlockDelete(VMBase sender)
        {
            base.OnFunctionBlockDelete(sender);
            // Clearing the selection resets the restart's Param1 and Param3, so no restart stays
            // pointed at this deleted block.
            SelectedRestart = null;
        }

        public ListCollectionView RestartList
        {
            get
            {
                // Rebuilt on every read from the editor's current list for this instance ID, so it
                // reflects restarts added or removed since the last read.
                var list = this.EditorVM.FindAvailableRestartListForLLB(this.FunctionBlockVm.InstanceID);
                return GetGroupedFunctionList(SelectedRestart, list, SafetyLogicEditorVMRes.ConfiguredRestartsGroupTitle);
            }
        }

        public FunctionBlockItemVm SelectedRestart
        {
            get { return selectedRestartVm_; }
            set
            {
                if (selectedRestartVm_ != value)
                {
                    //Unsub
                    if (selectedRestartVm_ != null)
                    {
                        var cfg = selectedRestartVm_.FunctionBlockVm.ParamsConfigVM as RestartConfigVM;
                        if (cfg != null)
                        {
                            // Releases the previous restart's parameters so it is no longer tied
                            // to this block.
                            cfg.ResetParam1AndParam3();
                        }
                        selectedRestartVm_.FunctionBlockVm.DeleteEvent -= RestartBlockVm_DeleteEvent;
                    }

                    selectedRestartVm_ = value;

                    //Subscribe for delete
                    if (selectedRestartVm_ != null)
                    {
                        var cfg = selectedRestartVm_.FunctionBlockVm.ParamsConfigVM as RestartConfigVM;
                        if (cfg != null)
                        {
                            // Links the restart back to this block through its instance ID, cast
                            // to byte, and sets Param3 to 11.
                            cfg.Param1 = (byte)this.FunctionBlockVm.InstanceID;
                            cfg.Param3 = 11;
                        }
                        // Removing before adding leaves a single handler even if this restart was
                        // already subscribed.
                        selectedRestartVm_.FunctionBlockVm.DeleteEvent -= RestartBlockVm_DeleteEvent;
                        selectedRestartVm_.FunctionBlockVm.DeleteEvent += RestartBlockVm_DeleteEvent;
                    }

                    // Also marks the configuration dirty, and only runs when the selection
                    // actually changed.
                    this.OnPropertyChangedAndTriggerDirty("SelectedRestart");
                }
            }
        }

        public override void SetConfigData(R_SLE.SafetyParams safetyParams)
        {
            base.SetConfigData(safetyParams);

            // If no configured restart is found, the current selection is left unchanged.
            var block = this.EditorVM.FindConfiguredRestartForLLB(this.FunctionBlockVm.InstanceID);
            if (block != null)
            {
                this.SelectedRestart = new FunctionBlockItemVm(
                    block,
                    SafetyLogicEditorVMRes.ConfiguredRestartsGroupTitle);
            }
        }

        private void RestartBlockVm_DeleteEvent(VMBase sender)
        {
            // The bound restart was deleted, so clearing the selection resets its parameters and
            // drops this handler.
            SelectedRestart = null;
        }

        protected override void Cleanup()
        {
            base.Cleanup();

            // Only unsubscribes, so the restart's Param1 and Param3 keep their values.
            if (SelectedRestart != null)
            {
                SelectedRestart.FunctionBlockVm.DeleteEvent -= RestartBlockVm_DeleteEvent;
            }
        }
    }
}
