/*
 * Contract for choosing a rating and a special type, each from a dictionary that maps object keys
 * to display strings. It also exposes read-only rating and catalog text, a validity flag and an
 * enabled flag for each choice.
 */
using System;
using System.Collections.Generic;

using LORLEVEX.Utilities;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public interface IRatingInfoViewModel : IDataComponentViewModel
    {
        Object SelectedRatingOption { get; set; }

        Dictionary<Object, String> RatingOptions { get; }

        Object SelectedSpecialTypeOption { get; set; }

        Dictionary<Object, String> SpecialTypeOptions { get; }

        String SelectedRatingText { get; }

        String SelectedCatalogText { get; }

        Boolean IsValidRating { get; }

        Boolean IsSelectedRatingOptionEnabled { get; }

        Boolean IsSelectedSpecialTypeOptionEnabled { get; }
    }
}
