using System.ComponentModel;
using System.Linq;

namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// Holds source code for one language kind.
    /// </summary>
    public interface IAcfLanguageContainer : Core.Authoring.IAcfHelpLinkedPart, Core.Authoring.IAcfHelpLinkInfo, IAcfServiceProviderElement, Core.Authoring.IAcfTextBufferLocationPartProvider, IAcfElement, Core.Authoring.IAcfVerifiablePart, Core.Authoring.IAcfCommentedPart, IAcfNotifyChange, IAcfPart, INotifyPropertyChanging, INotifyPropertyChanged, IAcfViewpointProvider
    {
        /// <summary>
        /// Language kind of this container.
        /// </summary>
        AcfLanguageContainerKind Kind { get; }

        /// <summary>
        /// Gets the name string.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Forces the current IAcfLanguageContainer to reference all its symbols from the specified symbolsTable.
        /// </summary>
        void UpdateReferences(IAcfSymbolicElementTable symbolsTable);
    }
}
