/*
 * Contract exposing an operation manager and an enabled flag, with change events from
 * IPropertyChangedViewModel.
 */
using LORLEVEX.OperationComponents;
using LORLEVEX.Utilities;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public interface IOperationsViewModel : IPropertyChangedViewModel
    {
        IOperationManager OperationManager { get; }

        bool IsEnabled { get; }
    }
}
