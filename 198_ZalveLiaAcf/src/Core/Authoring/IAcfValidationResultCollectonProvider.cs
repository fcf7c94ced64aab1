/*
 * Exposes a get-only ICollection of validation results for an element, the same result type that
 * the IAcfValidator overloads return or fill.
 */
using System.Collections.Generic;

namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfValidationResultCollectonProvider : IAcfServiceProviderElement, IAcfElement, IAcfVerifiablePart, IAcfCommentedPart, IAcfNotifyChange, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfViewpointProvider, System.IServiceProvider
    {
        ICollection<IAcfValidationResult> ValidationResults
        {
            get;
        }
    }
}
