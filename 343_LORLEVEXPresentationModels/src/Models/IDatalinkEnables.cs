using System.Collections.Generic;
using System.ComponentModel;
using LORLEVEX.ParameterComponents;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Four independent datalink toggles, A to D, plus the datatype list shown on the selected tab.
    /// </summary>
    public interface IDatalinkEnables : IValidationRulesSource, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets value indicating whether A IsSelected
        /// </summary>
        bool DatalinkAIsSelected { get; set; }

        /// <summary>
        /// Gets or sets value indicating whether B IsSelected
        /// </summary>
        bool DatalinkBIsSelected { get; set; }

        /// <summary>
        /// Gets or sets value indicating whether C IsSelected
        /// </summary>
        bool DatalinkCIsSelected { get; set; }

        /// <summary>
        /// Gets or sets value indicating whether D IsSelected
        /// </summary>
        bool DatalinkDIsSelected { get; set; }

        /// <summary>
        /// Gets whether or not the Set Column is visible.
        /// </summary>
        bool IsEnableSetVisible { get; }

        /// <summary>
        /// Gets whether or not the Parameter Column is visible.
        /// </summary>
        bool IsParameterColumnVisible { get; }

        /// <summary>
        /// Gets or sets the name of the currently selected tab control.
        /// </summary>
        string SelectedTabName { get; set; }

        /// <summary>
        /// Gets the list of datatype information.
        /// </summary>
        IReadOnlyList<IDatatypeInfo> DatatypeInfoList { get; }

        /// <summary>
        /// Gets the parameter selection client manager used for parameter access.
        /// </summary>
        IStdParSelClientManager ParClientManager { get; }

        /// <summary>
        /// Gets if the feature is enabled or not.
        /// </summary>
        bool IsEnabled { get; }
    }
}
