using System;
using System.Collections.Generic;
using System.ComponentModel;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Datalink format choice. SelectedDataFormat is a key in DataFormatOptions.
    /// </summary>
    public interface IDataFormatOptions : IDataPresentationModel, IValidationRulesSource, IPropertyChangedModel,
        INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the selected Datalink format.
        /// </summary>
        int SelectedDataFormat { get; set; }

        /// <summary>
        /// Gets the available Datalink formats.
        /// </summary>
        ICollection<KeyValuePair<int, string>> DataFormatOptions { get; }

        /// <summary>
        /// Gets additional Visible properties needed for UI when certain selections are made by the user.
        /// </summary>
        bool IsVisible { get; }

        /// <summary>
        /// Raised when the format selection changes the configuration identity, so dependent
        /// screens can reload.
        /// </summary>
        event EventHandler<EventArgs> ConfigIdChanged;

        /// <summary>
        /// Provides the ability for the ViewModel to Update the Model directly when its boundview is a dropdown
        /// The Update Method of the Datamodel will handle Update the lables and the checkstatus.. we will not want
        /// to have the SelectedDataFormat Property be set everytime this is called, because it will do unwanted updates
        /// </summary>
        void LocalUpdateToSourceObject();

        /// <summary>
        /// We will hit up the UDCFrameworkAPI and select the selected Axis so that all Parameter LocalReferences pinch off of the
        /// correct axes so that we can offline edit multi-axis devices
        /// </summary>
        void LocalRetrieveFromSourceObject();

        /// <summary>
        /// Gets the IsEnabled bool
        /// </summary>
        bool IsEnabled { get; }
    }
}
