using System.Collections.Generic;
using System.ComponentModel;
using LORLEVEX.Utilities;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// One selectable field. SelectedItem is expected to come from Items, and errors are reported
    /// through INotifyDataErrorInfo.
    /// </summary>
    public interface IFieldModel : INotifyPropertyChanged, INotifyDataErrorInfo
    {
        /// <summary>
        /// Gets the field description.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the available items.
        /// </summary>
        IReadOnlyCollection<Datum<int>> Items { get; }

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        Datum<int> SelectedItem { get; set; }

        /// <summary>
        /// Gets if the field is enabled.
        /// </summary>
        bool IsEnabled { get; }
    }
}
