/*
 * Builds on the partial direct variable, which has only a location, by adding a settable size from
 * AcfDirectVariableSize. GetAddress returns the address as a list of unsigned integers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ZalveLia.Acf.Control
{
    public interface IAcfDirectVariable : IAcfPartialDirectVariable, IAcfVariable, IAcfTypedElement, IAcfInitializedData, Core.Authoring.IAcfCategoryProvider, IAcfSymbolicElement, IAcfNamedPart, IAcfServiceProviderElement, IAcfElement, Core.Authoring.IAcfVerifiablePart, Core.Authoring.IAcfCommentedPart, IAcfNotifyChange, IAcfPart, INotifyPropertyChanging, INotifyPropertyChanged, IAcfViewpointProvider, IServiceProvider
    {
        AcfDirectVariableSize Size { get; set; }

        IList<uint> GetAddress();
    }
}
