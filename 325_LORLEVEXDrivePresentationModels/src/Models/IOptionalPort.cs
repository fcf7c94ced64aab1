/*
 * A port data model with a settable optional flag, a read-only online state and an event for
 * changes to that state.
 */
using System;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.DrivePresentationModels.Models
{
    public interface IOptionalPort : IDataPresentationModel, IValidationRulesSource
    {
        bool IsOptional { get; set; }

        bool IsOnline { get; }

        event EventHandler<EventArgs> OnlineStateChanged;
    }
}
