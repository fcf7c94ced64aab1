/*
 * A variable tied to a location. NonLocated gets or sets a plain variable paired with it, and the
 * read-only Channel gives the partial direct variable it refers to.
 */
using System;
using System.ComponentModel;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control
{
    public interface IAcfLocatedVariable : IAcfVariable, IAcfTypedElement, IAcfSymbolicElement, IAcfNamedPart, IAcfInitializedData, IAcfServiceProviderElement, IAcfElement, Core.Authoring.IAcfVerifiablePart, Core.Authoring.IAcfCommentedPart, IAcfNotifyChange, IAcfPart, INotifyPropertyChanging, INotifyPropertyChanged, IAcfViewpointProvider, IServiceProvider, Core.Authoring.IAcfCategoryProvider
    {
        IAcfVariable NonLocated { get; set; }

        IAcfPartialDirectVariable Channel { get; }
    }
}
