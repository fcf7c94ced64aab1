/*
 * A language container whose body is plain text in the settable Text; the container collection
 * provider creates one through CreateTextLanguageContainer.
 */
using System.ComponentModel;

namespace ZalveLia.Acf.Control
{
    public interface IAcfTextLanguageContainer : IAcfLanguageContainer, Core.Authoring.IAcfHelpLinkedPart, Core.Authoring.IAcfHelpLinkInfo, IAcfServiceProviderElement, IAcfElement, Core.Authoring.IAcfVerifiablePart, Core.Authoring.IAcfCommentedPart, IAcfNotifyChange, IAcfPart, INotifyPropertyChanging, INotifyPropertyChanged, IAcfViewpointProvider
    {
        string Text { get; set; }
    }
}
