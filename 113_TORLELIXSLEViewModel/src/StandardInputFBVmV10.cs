/*
 * Makes standard signal function blocks create V10 standard input terminals. Those terminals are
 * parented to the editor view model rather than to the block itself.
 */
namespace TORLELIX.SLE.ViewModel
{
    using Interfaces;

    public class StandardInputFBVmV10 : StandardInputFBVM
    {
        #region Constructor
        public StandardInputFBVmV10(ToolboxItemData data, int instanceID, VMBase parent)
           : base(data, instanceID, parent)
        {
                        
        }
        #endregion

        public override InputTerminalVM CreateInputTerminal()
        {
            return new StandardInputTerminalVmV10(this.EditorVM);
        }
    }
}
