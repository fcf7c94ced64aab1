using System;

namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// Represent a provider of variable access collection in a scoped entity, such as POUS and resources.
    /// This interface is implemented by variable collections physically stored in the libraries.
    /// </summary>
    public interface IAcfVarAccessCollectionProvider : IAcfServiceProviderElement, IAcfElement, Core.Authoring.IAcfVerifiablePart, Core.Authoring.IAcfCommentedPart, IAcfNotifyChange, IAcfPart, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfViewpointProvider, IServiceProvider
    {
        /// <summary>
        /// Returns all variables of the AccessVar kind.
        /// </summary>
        /// <returns>The collection of variables of the AccessVar kind.</returns>
        IAcfCollection<IAcfVariable> GetVarAccesses();
    }
}
