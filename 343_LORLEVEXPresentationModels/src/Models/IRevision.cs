using System;
using System.Collections.Generic;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Revision choice. The minor options depend on the selected major, and RevisionDisplay shows
    /// them as major.minor.
    /// </summary>
    public interface IRevision : IDataPresentationModel, IValidationRulesSource
    {
        /// <summary>
        /// Gets a display string of the currently selected major.minor
        /// </summary>
        string RevisionDisplay { get; }

        /// <summary>
        /// Gets or sets the selected firmware revision major number.
        /// </summary>
        int SelectedMajor { get; set; }

        /// <summary>
        /// Gets or sets the selected firmware revision minor number.
        /// </summary>
        int SelectedMinor { get; set; }

        /// <summary>
        /// Gets the IsSelectedMajorEnabled bool
        /// </summary>
        bool IsSelectedMajorEnabled { get; }

        /// <summary>
        /// Gets the IsSelectedMinorEnabled bool
        /// </summary>
        bool IsSelectedMinorEnabled { get; }

        /// <summary>
        /// Gets the available major revision values.
        /// </summary>
        IReadOnlyCollection<int> MajorOptions { get; }

        /// <summary>
        /// Gets the available minor revision values.
        /// </summary>
        IReadOnlyCollection<int> MinorOptions { get; }

        /// <summary>
        /// Raised when the Revision changes.
        /// </summary>
        event EventHandler<EventArgs> RevisionChanged;

        /// <summary>
        /// Gets or sets if we should show major and minor revision options beyond what can be found on 
        /// the device (for updating legacy modules to latest firmware)
        /// </summary>
        bool IsNeedsMoreOptionsExtendedShown { get; set; }
    }
}
