using TORLELIX.Logger;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// Lock Control inheritance from <see cref="SMFFunctionBlockVmV10"/> class and use Lock Control logic.
    /// </summary>
    [GsrLogger(GsrModuleEnum.ViewModel)]
    public class LockControlFunctionBlockVM : SMFFunctionBlockVmV10
    {
        /// <summary>
        /// Behaves as a V10 SMF block except for the kind of input terminal it creates.
        /// </summary>
        public LockControlFunctionBlockVM(ToolboxItemData data, int instanceID, VMBase parent)
            : base(data, instanceID, parent) { }

        /// <summary>
        /// The LockControl inputTerminal use different logic.
        /// </summary>
        public override InputTerminalVM CreateInputTerminal()
        {
            // This terminal applies the lock-control ordering to the terminal selection list.
            return new LockControlInputTerminalVM(EditorVM);
        }
    }
}
