using System.Windows.Controls;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>Internally implements visual template for the FilterDropDown.</summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    internal class FilterDropDownCB : ComboBox
    {
        /// <summary>Supplied by the framework via XAML.</summary>
        public FilterDropDownCB()
        {
        }
    }
}
