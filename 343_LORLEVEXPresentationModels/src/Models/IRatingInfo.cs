using System;
using System.Collections.Generic;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Rating options keyed by object. The selected options are keys of the matching dictionaries,
    /// and RatingInfoChanged fires on a change.
    /// </summary>
    public interface IRatingInfo : IDataPresentationModel, IValidationRulesSource
    {
        /// <summary>
        /// Gets or sets the selected rating option.
        /// </summary>
        object SelectedRatingOption { get; set; }

        /// <summary>
        /// Gets the list of available rating options.
        /// </summary>
        Dictionary<object, string> RatingOptions { get; }

        /// <summary>
        /// Gets or sets the selected special type option.
        /// </summary>
        object SelectedSpecialTypeOption { get; set; }

        /// <summary>
        /// Gets the list of available special type options.
        /// </summary>
        Dictionary<object, string> SpecialTypeOptions { get; }

        /// <summary>
        /// Gets the selected rating text.
        /// </summary>
        string SelectedRatingText { get; }

        /// <summary>
        /// Gets the selected catalog text.
        /// </summary>
        string SelectedCatalogText { get; }

        /// <summary>
        /// Gets a value indicating whether if the current rating information is valid.
        /// </summary>
        bool IsValidRating { get; }

        /// <summary>
        /// Gets the IsSelectedRatingOptionEnabled bool
        /// </summary>
        bool IsSelectedRatingOptionEnabled { get; }

        /// <summary>
        /// Gets the IsSelectedSpecialTypeOptionEnabled bool
        /// </summary>
        bool IsSelectedSpecialTypeOptionEnabled { get; }

        /// <summary>
        /// Raised when the Rating Information changes.
        /// </summary>
        event EventHandler<EventArgs> RatingInfoChanged;
    }
}
