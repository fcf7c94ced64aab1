using System;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// SelectedDriveRatingOption is an index into DriveRatingOptions, and DriveRatingChanged fires
    /// when it changes.
    /// </summary>
    public interface IDriveRating : IDataPresentationModel, IValidationRulesSource, IPropertyChangedModel
    {
        /// <summary>
        /// Gets or sets the selected drive rating option.
        /// </summary>
        int SelectedDriveRatingOption { get; set; }

        /// <summary>
        /// Gets the list of available drive rating options.
        /// </summary>
        string[] DriveRatingOptions { get; }

        /// <summary>
        /// Raised when the Drive Rating changes.
        /// </summary>
        event EventHandler<EventArgs> DriveRatingChanged;

        /// <summary>
        /// Gets the IsSelectedDriveRatingEnabled bool
        /// </summary>
        bool IsSelectedDriveRatingEnabled { get; }
    }
}
