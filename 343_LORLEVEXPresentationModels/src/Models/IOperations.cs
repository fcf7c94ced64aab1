/*
 * Two contracts that take a UDCFramework: a tool that only receives it, and an operations model
 * that also exposes an operation manager and an enabled flag.
 */
using LORLEVEX.Framework.API.Objects;
using LORLEVEX.OperationComponents;

namespace LORLEVEX.PresentationModels.Models
{
    public interface IOperationTool
    {
        void SetPresentationFramework(UDCFramework framework);
    }

    public interface IOperations : IPropertyChangedModel
    {
        IOperationManager OperationManager { get; }
        bool IsEnabled { get; }
        void SetPresentationFramework(UDCFramework framework);
    }
}
