/*
 * Contract for a checkbox with a settable IsSelected and a read-only IsFeatureEnabled flag.
 */
using LORLEVEX.Utilities;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public interface IEnabledCheckboxViewModel : IDataComponentViewModel
    {
        bool IsSelected { get; set; }

        bool IsFeatureEnabled { get; }
    }
}
