namespace LORLEVEX.WpfDriveViews.ViewModels
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows.Controls;

    /// <summary>
    /// Provides interface for the port selection header
    /// </summary>
    public interface IPortSelectionHeaderViewModel : System.ComponentModel.INotifyPropertyChanged 
    {
        /// <summary>
        /// Gets an observable collection of Ports that can be selected
        /// </summary>
        ObservableCollection<KeyValuePair<int, string>> Ports { get; }

        /// <summary>
        /// Gets or sets which Port should be displayed
        /// </summary>
        int SelectedPort { get; set; } 
    }
}
