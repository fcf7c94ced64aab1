/*
 * An SMF function block with fixed selected and normal background colours whose input terminals
 * are created as StandardInputTerminalVM.
 */
namespace TORLELIX.SLE.ViewModel
{
    using global::TORLELIX.SLE.Interfaces;

    /// <summary>
    /// The SMF Function Block view model.
    /// </summary>
    public class StandardInputFBVM : SMFFunctionBlockVmV7
    {
        public StandardInputFBVM(ToolboxItemData data, int instanceID, VMBase parent)
            : base(data, instanceID, parent)
        {
        }

        protected override string SelectedBackgroundColor
        {
            get { return "#3174C5"; }
        }

        protected override string NormalBackgroundColor
        {
            get { return "#8EB4E3"; }
        }

        /// <summary>
        /// Called to create each input terminal; the terminal gets EditorVM as its parent.
        /// </summary>
        public override InputTerminalVM CreateInputTerminal()
        {
            return new StandardInputTerminalVM(EditorVM);
        }
    }
}
