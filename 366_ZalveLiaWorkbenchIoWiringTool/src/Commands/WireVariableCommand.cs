/*
 * Wires a new variable to a named channel as an undoable command, replacing whatever variable was
 * wired there. The constructor records the previously wired variable and its channel. Execute
 * selects the channel, unwires the old variable and points the new one at the channel's direct
 * variable. Reverse clears the new variable's channel and reattaches the old one. On an
 * ArgumentException Execute puts the old wiring back when it had been cleared and prints the
 * message to the output window.
 */
using System;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.Workbench.Core;
using ZalveLia.Workbench.IoWiringTool.ViewModel;

namespace ZalveLia.Workbench.IoWiringTool.Commands
{
    public class WireVariableCommand : VariableCommand
    {
        private readonly IAcfVariable _oldVariable;
        private readonly IAcfPartialDirectVariable _oldChannel;
        private readonly IAcfVariable _newVariable;
        
        public WireVariableCommand(IAcfPartialDirectVariable channel, IAcfVariable newVariable, IIoWiringViewModel ioWiring)
            : base(channel, ioWiring)
        {
            _newVariable = newVariable;
            _oldVariable = GetWiredVariable();
            if (_oldVariable != null)
                _oldChannel = _oldVariable.Channel;
        }

        public override void Execute()
        {
            var item = IoWiring.GetSelectable(ChannelName);

            if (item != null)
                IoWiring.ForceSelection(item);

            // Fetched before the validity check; the same lookup also decides CanWire, and a null
            // here stops Execute.
            var directVariable = GetDirectVariable();

            if (!IsExecuteValid() || directVariable == null)
                return;

            try
            {
                if (_oldVariable != null)
                    _oldVariable.Channel = null;

                _newVariable.Channel = directVariable;
            }
            catch (ArgumentException ex)
            {
                // The old wiring is put back only if the old variable was detached and still has
                // no channel, i.e. the exception came from assigning the new variable.
                if (_oldVariable != null && _oldChannel != null && _oldVariable.Channel == null)
                    _oldVariable.Channel = _oldChannel;

                VsOutput.PrintToOutputWindow(ex.Message, true, true);
            }
        }

        public override void Reverse()
        {
            var item = IoWiring.GetSelectable(ChannelName);

            if (item != null)
                IoWiring.ForceSelection(item);
            
            var directVariable = GetDirectVariable();

            if (!IsReverseValid() || directVariable == null)
                return;

            _newVariable.Channel = null;
            if (_oldVariable != null && _oldChannel != null)
                _oldVariable.Channel = _oldChannel;
        }

        public override bool IsExecuteValid()
        {
            return CanWire(_newVariable);
        }

        public override bool IsReverseValid()
        {
            // CanUnwire accepts a null old variable, so undo is allowed when nothing was wired
            // before; it then only clears the new variable.
            return CanUnwire(_oldVariable);
        }
    }
}
