/*
 * Extends a language container with a lookup from a line and column to the elements found there;
 * several may match, so it returns a sequence.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace ZalveLia.Acf.Control
{
    public interface IAcfLanguageContainer2 : IAcfLanguageContainer, Core.Authoring.IAcfHelpLinkedPart, Core.Authoring.IAcfHelpLinkInfo, IAcfServiceProviderElement, IAcfElement, Core.Authoring.IAcfVerifiablePart, Core.Authoring.IAcfCommentedPart, IAcfNotifyChange, IAcfPart, INotifyPropertyChanging, INotifyPropertyChanged, IAcfViewpointProvider
    {
        IEnumerable<IAcfElement> LocateElements(int line, int column);
    }
}
