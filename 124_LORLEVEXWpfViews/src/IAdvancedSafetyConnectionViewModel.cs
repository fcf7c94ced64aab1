/*
 * Exposes two nullable multipliers that can be set, the read-only minimum and maximum for the
 * timeout and network spinners, a flag for whether the Rpi spinner is available, and the computed
 * reaction time limit as a string.
 */
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.BaseTypes;

namespace LORLEVEX.WpfViews
{
    public interface IAdvancedSafetyConnectionViewModel
    {
        bool IsRpiSpinnerAvailable
        {
            get;
        }

        int? TimeoutMultiplier
        {
            get;
            set;
        }

        int? NetworkDelayMultiplier
        {
            get;
            set;
        }

        int TimeoutSpinnerMin
        {
            get;
        }

        int NetworkSpinnerMin
        {
            get;
        }

        int TimeoutSpinnerMax
        {
            get;
        }

        int NetworkSpinnerMax
        {
            get;
        }

        string ComputedReactionTimeLimit
        {
            get;
        }
    }
}
