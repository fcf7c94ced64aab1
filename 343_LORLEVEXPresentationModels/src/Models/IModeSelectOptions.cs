using System;
using System.Collections.Generic;
using System.ComponentModel;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// SelectedMode is a key in ModeSelectOptions; ConfigIdChanged fires when the mode changes the
    /// configuration identity.
    /// </summary>
    public interface IModeSelectOptions : IDataPresentationModel, IValidationRulesSource, IPropertyChangedModel, 
        INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the selected Datalink format.
        /// </summary>
        int SelectedMode { get; set; }

        /// <summary>
        /// Gets the available Datalink formats.
        /// </summary>
        ICollection<KeyValuePair<int, string>> ModeSelectOptions { get; }

        /// <summary>
        /// Gets additional Visible properties needed for UI when certain selections are made by the user.
        /// </summary>
        bool IsVisible { get; }

        event EventHandler<EventArgs> ConfigIdChanged;

        /// <summary>
        /// Provides the ability for the ViewModel to Update the Model directly when its boundview is a dropdown
        /// The Update Method of the Datamodel will handle Update the lables and the checkstatus.. we will not want
        /// to have the SelectedMode Property be set everytime this is called, because it will do unwanted updates
        /// </summary>
        void LocalUpdateToSourceObject();

        /// <summary>
        /// Gets the IsEnabled bool
        /// </summary>
        bool IsEnabled { get; }
    }
}
