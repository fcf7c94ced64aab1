/*
 * Holds the defined words in a collection and creates new ones through CreateDefinedWord, in the
 * collection-plus-factory shape of the other providers here.
 */
using System.ComponentModel;

namespace ZalveLia.Acf.Control
{
    public interface IAcfDefinedWordCollectionProvider : IAcfServiceProviderElement, IAcfCollectionProvider, IAcfElement, Core.Authoring.IAcfVerifiablePart, Core.Authoring.IAcfCommentedPart, IAcfNotifyChange, INotifyPropertyChanging, INotifyPropertyChanged, IAcfViewpointProvider, IAcfPartFactory, IAcfFactory, IAcfPart
    {
        IAcfCollection<IAcfDefinedWord> DefinedWords { get; }

        IAcfDefinedWord CreateDefinedWord();
    }
}
