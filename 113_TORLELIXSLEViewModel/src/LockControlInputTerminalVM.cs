using System.Linq;
using System.Windows.Data;
using TORLELIX.Logger;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// This class will only filter the Lock Control\Override Control\MCSi Switch terminal if one of them selected for one LockControl SafetyFunction.  If the user unchecked this terminal and checked another terminal, the unchecked terminal still can be checked.
    /// </summary>
    [GsrLogger(GsrModuleEnum.ViewModel)]
    public class LockControlInputTerminalVM : InputTerminalVmV10
    {
        public LockControlInputTerminalVM(VMBase parent) : base(parent) { }

        /// <summary>
        /// 1.	LC logic>	Override Control
        ///    OC logic	>   Override Control
        ///    MCSi logic	>   MCSi Switch (ok)
        /// 2.  LC logic: Changing from checked to unchecked for the terminal does not need to filter unchecked item from SLE UI.
        ///     A check is removed from the terminal, if there is a fault on the connection for example.
        /// </summary>
        protected override ListCollectionView GetOrderedTerminalListForSelection()
        {
            // Starts from the lock-control filtered list, then appends every terminal it left out,
            // so no terminal becomes unselectable. Filtered items come first, in their filtered
            // order.
            var orderedList = TerminalList.RefreshListByFilter(SMFInputTerminalType.NO);
            foreach (TerminalItemVM terminal in TerminalList)
            {
                if (!orderedList.Contains(terminal))
                    orderedList.AddNewItem(terminal);
            }
            return orderedList;
        }
    }
}
