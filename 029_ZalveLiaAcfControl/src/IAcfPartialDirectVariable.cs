/*
 * A variable whose settable Location takes an AcfDirectVariableLocation value. IAcfDirectVariable
 * builds on it with a size and an address, and located variables give one as their Channel.
 */
using System;
using System.ComponentModel;

namespace ZalveLia.Acf.Control
{
    public interface IAcfPartialDirectVariable : IAcfVariable, IAcfTypedElement, IAcfSymbolicElement, IAcfNamedPart, IAcfInitializedData, IAcfServiceProviderElement, IAcfElement, Core.Authoring.IAcfVerifiablePart, Core.Authoring.IAcfCommentedPart, IAcfNotifyChange, IAcfPart, INotifyPropertyChanging, INotifyPropertyChanged, IAcfViewpointProvider, IServiceProvider, Core.Authoring.IAcfCategoryProvider
    {
        AcfDirectVariableLocation Location { get; set; }
    }
}
