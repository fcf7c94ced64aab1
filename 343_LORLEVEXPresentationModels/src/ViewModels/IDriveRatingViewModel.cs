/*
 * Contract for choosing a drive rating, where the options are strings and the selection is an
 * Int32, with DriveRatingChanged notifying listeners.
 */
using System;

using LORLEVEX.Utilities;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public interface IDriveRatingViewModel : IDataComponentViewModel
    {
        Int32 SelectedDriveRatingOption { get; set; }

        String[] DriveRatingOptions { get; }

        event EventHandler<EventArgs> DriveRatingChanged;

        Boolean IsSelectedDriveRatingEnabled { get; }
    }
}
