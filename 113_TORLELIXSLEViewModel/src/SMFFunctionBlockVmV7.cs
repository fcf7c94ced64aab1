/*
 * Provides the V7 variant of the SMF block. Its constructor always applies the toolbox item's
 * inputs type and gives the block an alias that is unique in the editor. The alias is generated
 * from the item's default prefix.
 */
#region using declarations
using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.Model;
using TORLELIX.Utility;
using System.Windows;
using System.Windows.Controls;

#endregion using declarations

namespace TORLELIX.SLE.ViewModel
{
  /// <summary>
  /// SMF in GSR V7
  /// </summary>
  public class SMFFunctionBlockVmV7 : SMFFunctionBlockVM
  {
    #region [public SMFFunctionBlockVmV7 ...]
    public SMFFunctionBlockVmV7(ToolboxItemData data, int instanceID, VMBase parent)
      : base(data, instanceID, parent, true)
    {
      //S7
      Alias = EditorVM.GenerateUniqueFBAlias(toolboxItem_.DefaultAliasPrefix);
    }
    #endregion
  }
}
