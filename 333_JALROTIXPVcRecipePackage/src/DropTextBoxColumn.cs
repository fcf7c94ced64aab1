/*
 * Grid column whose cells are DropTextBoxCell. It holds the item list and drop-down style that
 * each cell copies into its editing control when editing starts.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace JALROTIX.PVcRecipePackage
{
    public class DropTextBoxColumn : DataGridViewColumn
    {
        public DropTextBoxColumn() : base(new DropTextBoxCell())
        {
            // The default style lets users type freely as well as pick from the list.
            DropDownStyle = ComboBoxStyle.DropDown;
        }

        [Browsable(false)]
        public IEnumerable<string> Items { get; set; }

        public ComboBoxStyle DropDownStyle { get; set; }

        private DataGridViewCell cellTemplate = new DropTextBoxCell();

        public override DataGridViewCell CellTemplate
        {
            get => cellTemplate;
            // Accepts null or any DropTextBoxCell, including subclasses. Any other cell type
            // throws InvalidCastException.
            set
            {
                if (value != null &&
                    !typeof(DropTextBoxCell).IsAssignableFrom(value.GetType()))
                {
                    throw new System.InvalidCastException("Must be a DropTextBoxCell");
                }
                cellTemplate = value;
            }
        }
    }
}
