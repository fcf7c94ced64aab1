using LORLEVEX.Utilities.WPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace LORLEVEX.PresentationModels.ViewModels
{
    /// <summary>
    /// Format combo box; IsInvalid is set by the view to mark a rejected selection.
    /// </summary>
    public interface IDataFormatComboBoxViewModel : IDataComponentViewModel, INotifyPropertyChanged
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

        event EventHandler<EventArgs> ConfigIdChanged;

        /// <summary>
        /// Gets the IsEnabled bool
        /// </summary>
        bool IsEnabled { get; }

        bool IsInvalid { get; set; }
    }
}
