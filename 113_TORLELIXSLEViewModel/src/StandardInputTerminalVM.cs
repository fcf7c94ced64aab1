/*
 * An input terminal with fixed colours whose selection list still offers every terminal, starting
 * from a filtered view.
 */
namespace TORLELIX.SLE.ViewModel
{
    using global::TORLELIX.SLE.Interfaces;
    using System.Windows.Data;

    public class StandardInputTerminalVM : InputTerminalVM
    {
        public StandardInputTerminalVM(VMBase parent)
            : base(parent)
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

        protected override ListCollectionView GetOrderedTerminalListForSelection()
        {
            // Combines the embedded NC, NO and single-wire flags with both plug-in flags into one
            // filter.
            SMFInputTerminalType filterValue = (SMFInputTerminalType.NC | SMFInputTerminalType.NO | SMFInputTerminalType.SingleWireSafety) | (SMFInputTerminalType.Plugin1 | SMFInputTerminalType.Plugin2);
            ListCollectionView list = TerminalList.RefreshListByFilter(filterValue);
            foreach (var terminalItemVm in TerminalList)
            {
                // The Contains check keeps any terminal already in the filtered view from being
                // added a second time.
                if (!list.Contains(terminalItemVm))
                {
                    list.AddNewItem(terminalItemVm);
                }
            }

            return list;
        }
    }
}
