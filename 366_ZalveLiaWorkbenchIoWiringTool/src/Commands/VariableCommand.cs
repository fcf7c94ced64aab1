/*
 * Base for commands that wire or unwire variables on an IO channel, identifying the channel only
 * by its name and resolving it through the IO wiring view model on every call. It supplies the
 * checks subclasses use to decide whether Execute or Reverse may run, and the lookups of the
 * channel's direct variable and its currently wired variable.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Workbench.Core;
using ZalveLia.Workbench.Internal.Command;
using ZalveLia.Workbench.IoWiringTool.ViewModel;

namespace ZalveLia.Workbench.IoWiringTool.Commands
{
    public abstract class VariableCommand : IWbCommand, IValidatableCommand
    {
        protected readonly string ChannelName;
        protected readonly IIoWiringViewModel IoWiring;

        public abstract void Execute();
        public abstract void Reverse();
        public abstract bool IsExecuteValid();
        public abstract bool IsReverseValid();

        protected VariableCommand(IAcfNamedPart channel, IIoWiringViewModel ioWiring)
        {
            ChannelName = channel.Name;
            IoWiring = ioWiring;
        }

        protected bool VariableIsValid(IAcfVariable variable)
        {
            return variable != null && !string.IsNullOrEmpty(variable.Name);
        }

        protected bool CanWire(IAcfVariable variableToWire)
        {
            return VariableIsValid(variableToWire) && GetDirectVariable() != null;
        }

        /// <summary>
        /// A null variable means there is nothing to unwire and counts as allowed; otherwise it
        /// needs a name and the channel must still resolve to a direct variable.
        /// </summary>
        protected bool CanUnwire(IAcfVariable variableToUnwire)
        {
            if (variableToUnwire == null)
                return true;

            return (!string.IsNullOrEmpty(variableToUnwire.Name) && GetDirectVariable() != null);
        }

        protected IAcfPartialDirectVariable GetDirectVariable()
        {
            // Null when the name matches no selectable item or the item is not a channel view
            // model.
            var channel = IoWiring.GetSelectable(ChannelName) as IChannelViewModel;

            if (channel != null)
                return channel.DirectVariable;

            return null;
        }

        /// <summary>
        /// Subclass constructors call this to record the wiring before any change, so the result
        /// reflects the moment the command is built.
        /// </summary>
        protected IAcfVariable GetWiredVariable()
        {
            var channel = IoWiring.GetSelectable(ChannelName) as IChannelViewModel;
            if (channel != null)
                return channel.WiredVariable;

            return null;
        }
    }
}
