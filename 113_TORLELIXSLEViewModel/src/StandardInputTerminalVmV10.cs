/*
 * Gives standard input terminals their own selected and normal background colours. It also orders
 * the selection list so NC-filtered terminals come first, followed by every other terminal.
 */
namespace TORLELIX.SLE.ViewModel
{
    using System.Windows.Data;

    using Interfaces;

    public class StandardInputTerminalVmV10: InputTerminalVmV10
    {
        #region Constructor
        public StandardInputTerminalVmV10(VMBase parent)
            : base(parent)
        { }
        #endregion


        #region properties
        protected override string SelectedBackgroundColor
        {
            get
            {
                return "#3174C5";
            }
        }

        protected override string NormalBackgroundColor
        {
            get
            {
                return "#8EB4E3";
            }
        }
        #endregion

        /// <summary>
        /// Gets the terminal list with the read feedback terminals first, followed by the remaining terminals
        /// </summary>
        /// <returns>The collection view</returns>
        protected override ListCollectionView GetOrderedTerminalListForSelection()
        {
            // The filtered view starts the list. The loop then appends each terminal not already
            // in it, and the Contains check keeps any terminal from appearing twice.
            var orderedList = this.TerminalList.RefreshListByFilter(SMFInputTerminalType.NC);

            foreach (var vm in this.TerminalList)
            {
                if (!orderedList.Contains(vm))
                {
                    orderedList.AddNewItem(vm);
                }
            }
            return orderedList;
        }
    }
}
