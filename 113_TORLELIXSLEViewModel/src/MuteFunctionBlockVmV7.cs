/*
 * Gives each new mute block an alias that the editor's GenerateUniqueFBAlias builds from the
 * toolbox item's default alias prefix.
 */
using TORLELIX.Logger;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// This class is mute logic.
    /// </summary>
    [GsrLogger(GsrModuleEnum.ViewModel)]
    public class MuteFunctionBlockVmV7 : MuteFunctionBlockVM
    {
        public MuteFunctionBlockVmV7(ToolboxItemData data, int instanceID, VMBase parent) : base(data, instanceID, parent)
        {
            Alias = EditorVM.GenerateUniqueFBAlias(toolboxItem_.DefaultAliasPrefix);
        }
    }
}
