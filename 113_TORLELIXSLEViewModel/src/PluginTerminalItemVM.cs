/*
 * Holds a plug-in terminal item's I/O source and reports the input filter of the function block
 * its terminal is wired to. The getter finds the terminal whose selected item is this item and
 * whose block is not a lock control. A mute block gives its filter through its muting config, and
 * any other block must carry an SMF params config, or an error is logged and an exception thrown.
 */
using System;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// The ViewModel of Terminal Item for Plug-ins.
    /// </summary>
    public class PluginTerminalItemVM : TerminalItemVM
    {
        /// <summary>
        /// PluginTerminalItemVM Constructor
        /// </summary>
        /// <param name="source">source</param>
        /// <param name="parent">Parent VM</param>
        public PluginTerminalItemVM(IOSource source, VMBase parent)
            : base(parent)
        {
            this.Source = source;
        }

        /// <summary>
        /// Gets debounce value from attached FB.
        /// </summary>
        public byte DebounceValue
        {
            get
            {
                byte retValue = 0;

                // Find returns only the first matching terminal, so if several terminals select
                // this item, the others are ignored.
                var attachedTerminal = this.EditorVM.TerminalVMList.Find(t => t.SelectedItem != null && t.SelectedItem.VMID == this.VMID && t.ConnectedFBVM != null && !ConstDefines.IsLockControl(t.ConnectedFBVM.Type));
                if (attachedTerminal != null)
                {
                    var muteFB = attachedTerminal.ConnectedFBVM as MuteFunctionBlockVM;
                    if (muteFB != null)
                    {
                        retValue = muteFB.MutingConfigVm.GetInputFilter(attachedTerminal);
                    }
                    else
                    {
                        var smfConfig = attachedTerminal.ConnectedFBVM.ParamsConfigVM as SMFParamsConfigVM;
                        if (smfConfig == null)
                        {
                            var strErrorMsg = @"The input terminal can be only connected to SMF function block.";
                            Logger.Error(strErrorMsg);
                            throw new Exception(strErrorMsg);
                        }
                        retValue = smfConfig.InputFilter;
                    }
                }

                // Stays 0 when no terminal qualifies.
                return retValue;
            }
        }
    }
}
