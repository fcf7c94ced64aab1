using LORLEVEX.Utilities.WPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace LORLEVEX.PresentationModels.ViewModels
{
    /// <summary>
    /// Connection combo box. SelectedConnection is a key in ConnectionOptions.
    /// </summary>
    public interface IConnectionComboBoxViewModel : IDataComponentViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the selected connection.
        /// </summary>
        int SelectedConnection { get; set; }

        /// <summary>
        /// Gets the list of available connections.
        /// </summary>
        ICollection<KeyValuePair<int, string>> ConnectionOptions { get; }

        /// <summary>
        /// Gets additional Visible properties needed for UI when certain selections are made by the user.
        /// </summary>
        bool IsVisible { get; }

        event EventHandler<EventArgs> ConfigIdChanged;

        /// <summary>
        /// Gets the IsEnabled bool
        /// </summary>
        bool IsEnabled { get; }
    }
}
