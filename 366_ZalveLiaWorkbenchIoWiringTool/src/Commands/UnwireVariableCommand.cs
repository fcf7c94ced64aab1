/*
 * Detaches the variable wired to a named channel as an undoable command. The constructor records
 * the currently wired variable and its channel. Execute selects the channel in the IO wiring view
 * and clears the variable's channel, while Reverse selects it again and reassigns the recorded
 * channel. An ArgumentException while unwiring is printed to the output window instead of being
 * thrown on.
 */
using System;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.Workbench.IoWiringTool.ViewModel;
using ZalveLia.Workbench.Core;

namespace ZalveLia.Workbench.IoWiringTool.Commands
{
    public class UnwireVariableCommand : VariableCommand
    {
        private readonly IAcfVariable _oldVariable;
        private readonly IAcfPartialDirectVariable _oldChannel;

        public UnwireVariableCommand(IAcfPartialDirectVariable channel, IIoWiringViewModel ioWiring)
            : base(channel, ioWiring)
        {
            _oldVariable = GetWiredVariable();

            if (_oldVariable != null)
                _oldChannel = _oldVariable.Channel;
        }

        public override void Execute()
        {
            var item = IoWiring.GetSelectable(ChannelName);

            if (item != null)
                IoWiring.ForceSelection(item);

            try
            {
                // CanUnwire returns true for a null variable, so the null check is what keeps
                // Execute from acting when nothing was wired.
                if (IsExecuteValid() && _oldVariable != null)
                    _oldVariable.Channel = null;
            }
            catch (ArgumentException ex)
            {
                VsOutput.PrintToOutputWindow(ex.Message, true, true);
            }
        }

        public override void Reverse()
        {
            var item = IoWiring.GetSelectable(ChannelName);

            if (item != null)
                IoWiring.ForceSelection(item);

            // CanWire needs a named variable and a channel that still resolves to a direct
            // variable; without a recorded channel nothing is restored.
            if (IsReverseValid())
            {
                if (_oldChannel != null)
                    _oldVariable.Channel = _oldChannel;
            }
        }

        public override bool IsExecuteValid()
        {
            return CanUnwire(_oldVariable);
        }

        public override bool IsReverseValid()
        {
            return CanWire(_oldVariable);
        }
    }
}
