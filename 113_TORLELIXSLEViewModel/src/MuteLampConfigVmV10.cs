/*
 * Maps the mute lamp's first parameter to the muting function block it refers to and stores that
 * block as the selected muting, or clears the selection when the parameter holds the none value.
 */
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.Globalization;

namespace TORLELIX.SLE.ViewModel
{
    public class MuteLampConfigVmV10 : MuteLampConfigVmV7
    {
        /// <summary>
        /// Parameter value when no muting is selected.
        /// </summary>
        private const int NoneMutingParam = 255;

        public MuteLampConfigVmV10(FunctionBlockVM parent)
            : base(parent)
        {
        }

        protected override void AssignParameters()
        {
            if (this.Param1 == NoneMutingParam)
            {
                this.SelectedMuting = null;
                return;
            }

            // Param1 holds the mute instance id plus one, so a value of 3 looks up SMF instance 2.
            var muteInstance = (byte)(this.Param1 - 1);

            var muteFb = this.EditorVM.GetFunctionBlockVm(SafetyFunctionLane.SMF, muteInstance) as MuteFunctionBlockVM;
            // A missing block, or one that is not a mute block, is a configuration error and
            // throws rather than leaving the lamp unselected.
            if (muteFb == null)
            {
                var message = string.Format("Cannot find Mute function with instance id {0}", muteInstance);
                throw new GsrException(this.GetType().Name, message);
            }

            this.SelectedMuting = new FunctionBlockItemVm(muteFb, SafetyLogicEditorVMRes.ConfiguredMuteGroupTitle);
        }
    }
}
