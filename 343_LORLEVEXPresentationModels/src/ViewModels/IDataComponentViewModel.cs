/*
 * View-model counterpart of the model sync contract, pairing a read from the model with a write
 * back to it, plus dirty-state and validation.
 */
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public interface IDataComponentViewModel : IDirtyState, IValidationRulesSource, IPropertyChangedViewModel, IComponentViewModel
    {
        void RetrieveFromModel();

        void UpdateToModel();
    }
}
