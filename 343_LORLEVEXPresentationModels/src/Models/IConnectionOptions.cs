using System;
using System.Collections.Generic;
using System.ComponentModel;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Connection choice. SelectedConnection is a key in ConnectionOptions.
    /// </summary>
    public interface IConnectionOptions : IDataPresentationModel, IValidationRulesSource, IPropertyChangedModel, INotifyPropertyChanged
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

        /// <summary>
        /// Raised when the configuration identity changes, so dependent mode and format lists can
        /// refresh.
        /// </summary>
        event EventHandler<EventArgs> ConfigIdChanged;

        /// <summary>
        /// Provides the ability for the ViewModel to Update the Model directly when its boundview is a CheckBox
        /// The Update Method of the Datamodel will handle Update the lables and the checkstatus.. we will not want
        /// to have the SelectedConnection Property be set everytime this is called, because it will do unwanted updates
        /// </summary>
        void LocalUpdateToSourceObject();

        /// <summary>
        /// Gets the IsEnabled bool
        /// </summary>
        bool IsEnabled { get; }
    }
}
