/*
 * Contract for a mode select combo box whose options pair Int32 keys with display text.
 * SelectedMode uses the same key type, visibility and enabled state are read-only, and
 * ConfigIdChanged notifies listeners.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using LORLEVEX.Utilities;

using LORLEVEX.PresentationModels.Models;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public interface IModeSelectComboBoxViewModel : IDataComponentViewModel, INotifyPropertyChanged
    {
        Int32 SelectedMode { get; set; }

        ICollection<KeyValuePair<Int32, String>> ModeSelectOptions { get; }

        Boolean IsVisible { get; }

        event EventHandler<EventArgs> ConfigIdChanged;

        Boolean IsEnabled { get; }
    }
}
