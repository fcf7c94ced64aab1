/*
 * Configures an LLA block that is paired with a restart function block. The restart is chosen from
 * a grouped list of restarts that the editor reports as available for this block's instance ID.
 * Selecting one writes this block's instance ID and 10 into the restart's Param1 and Param3, and
 * deselecting it resets them. The pairing is cleared when either block is deleted. SetConfigData
 * restores the pairing from the editor's record after the base parameters are loaded.
 */
using System.Windows.Data;
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    public class LLAFunctionWithRestartConfigVM : LLAParamsConfigVM
    {
        public LLAFunctionWithRestartConfigVM(FunctionBlockVM parent) : base(parent)
        {
        }

        /// <summary>
        /// Same value as the inherited minimum; the maximum of 24 comes from LLAParamsConfigVM.
        /// </summary>
        protected override int MinInputCount
        {
            get { return 2; }
        }

        protected override void OnFunctionBlockDelete(VMBase sender)
        {
            base.OnFunctionBlockDelete(sender);

            //unselect input when deleted
            SelectedRestart = null;
        }


        public ListCollectionView RestartList
        {
            get
            {
                // Rebuilt on every read; the current selection is passed in so its existing item
                // object is reused in the list.
                var availableRestarts = EditorVM.FindAvailableRestartListForLLA(FunctionBlockVm.InstanceID);
                return GetGroupedFunctionList(SelectedRestart, availableRestarts, SafetyLogicEditorVMRes.ConfiguredRestartsGroupTitle);
            }
        }

        FunctionBlockItemVm selectedRestartVm_;

        public FunctionBlockItemVm SelectedRestart
        {
            get { return selectedRestartVm_; }
            set
            {
                if (selectedRestartVm_ != value)
                {
                    // Undo the old pairing first: reset the previous restart's parameters and stop
                    // listening for its deletion.
                    if (selectedRestartVm_ != null)
                    {
                        var prevConfig = selectedRestartVm_.FunctionBlockVm.ParamsConfigVM as RestartConfigVM;
                        if (prevConfig != null)
                        {

                            prevConfig.ResetParam1AndParam3();

                        }
                        //unhook the fb delete event
                        selectedRestartVm_.FunctionBlockVm.DeleteEvent -= RestartBlockVm_DeleteEvent;
                    }

                    selectedRestartVm_ = value;

                    if (selectedRestartVm_ != null)
                    {
                        var config = selectedRestartVm_.FunctionBlockVm.ParamsConfigVM as RestartConfigVM;
                        if (config != null)
                        {
                            // The instance ID is narrowed to a byte.
                            config.Param1 = (byte)FunctionBlockVm.InstanceID;
                            config.Param3 = 10;
                        }
                        //hook the fb delete event
                        selectedRestartVm_.FunctionBlockVm.DeleteEvent -= RestartBlockVm_DeleteEvent;
                        selectedRestartVm_.FunctionBlockVm.DeleteEvent += RestartBlockVm_DeleteEvent;
                    }

                    OnPropertyChangedAndTriggerDirty("SelectedRestart");
                }
            }
        }

        /// <summary>
        /// Clearing through the setter also resets the restart's parameters and unhooks this
        /// handler.
        /// </summary>
        private void RestartBlockVm_DeleteEvent(VMBase sender)
        {
            SelectedRestart = null;
        }

        /// <summary>
        /// Sets the config data.
        /// </summary>
        /// <param name="safetyParams">The safety params.</param>
        public override void SetConfigData(SafetyParams safetyParams)
        {
            base.SetConfigData(safetyParams);

            // Runs after the base load, so the LLA bytes are already set; when no restart is
            // recorded, the current selection is left as it is.
            var selectedRestartFunc = EditorVM.FindConfiguredRestartForLLA(FunctionBlockVm.InstanceID);
            if (selectedRestartFunc != null)
            {
                // The new wrapper is a different object, so the setter's reference check treats it
                // as a change and redoes the pairing.
                SelectedRestart = new FunctionBlockItemVm(selectedRestartFunc, SafetyLogicEditorVMRes.ConfiguredRestartsGroupTitle);
            }

        }

        protected override void Cleanup()
        {
            base.Cleanup();

            if (SelectedRestart != null)
            {
                //unhook the fb delete event
                SelectedRestart.FunctionBlockVm.DeleteEvent -= RestartBlockVm_DeleteEvent;
            }
        }
    }
}
