/*
 * Contract pairing an interval data view model, which holds the interval itself, with an increment
 * value and an enabled flag.
 */
using System;

using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public interface IRpiViewModel : IDataComponentViewModel
    {
        Double RpiIncrementValue { get; }

        Boolean IsFeatureEnabled { get; }

        IIntervalDataViewModel IntervalDataViewModel { get; set; }
    }
}
