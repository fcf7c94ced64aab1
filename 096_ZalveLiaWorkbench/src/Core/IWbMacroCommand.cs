/*
 * Adds a read-only IsUndoable flag to IWbCommand.
 */
using ZalveLia.Workbench.Internal.Command;

namespace ZalveLia.Workbench.Core {
    public interface IWbMacroCommand : IWbCommand {
        bool IsUndoable { get; }
    }
}
