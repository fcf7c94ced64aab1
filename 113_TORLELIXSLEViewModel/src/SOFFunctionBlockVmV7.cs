/*
 * Creates SOF function block view models that, after base construction, take an alias made unique
 * by the editor from the toolbox item's default prefix.
 */
namespace TORLELIX.SLE.ViewModel
{
    using TORLELIX.SLE.Interfaces;

    public class SOFFunctionBlockVmV7 : SOFFunctionBlockVM
    {
        #region Constructors and Destructor

        public SOFFunctionBlockVmV7(ToolboxItemData data, int instanceID, VMBase parent)
            : base(data, instanceID, parent)
        {
            this.Alias = this.EditorVM.GenerateUniqueFBAlias(this.toolboxItem_.DefaultAliasPrefix);
        }
        #endregion
    }
}
