using LORLEVEX.Model.StdDrive.Parameters;

namespace LORLEVEX.PresentationModels
{
    /// <summary>
    /// Row of a datatype grid. IsParent is read-only and comes from the member; visibility and
    /// check state are set by the view.
    /// </summary>
    public interface IDataGridObject : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the datatype member.
        /// </summary>
        IDatatypeMember Member { get; set; }

        /// <summary>
        /// Gets the IsVisible bool.
        /// </summary>
        bool IsVisible { get; set; }

        /// <summary>
        /// Gets the IsCheck bool.
        /// </summary>
        bool IsChecked { get; set; }

        /// <summary>
        /// Gets the IsParent bool.
        /// </summary>
        bool IsParent { get; }
    }
}
