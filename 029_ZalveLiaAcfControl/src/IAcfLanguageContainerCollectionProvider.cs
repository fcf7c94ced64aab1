/*
 * Holds language containers in a collection and creates them three ways: a plain container, a text
 * container with editable Text, or through the inherited generic factory typed on
 * AcfLanguageContainerKind and IAcfLanguageContainer.
 */
namespace ZalveLia.Acf.Control
{
    public interface IAcfLanguageContainerCollectionProvider : IAcfServiceProviderElement, IAcfCollectionProvider, IAcfElement, Core.Authoring.IAcfVerifiablePart, Core.Authoring.IAcfCommentedPart, IAcfNotifyChange, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfViewpointProvider, IAcfPartFactory, IAcfFactory, IAcfFactory<AcfLanguageContainerKind, IAcfLanguageContainer>, IAcfPart
    {
        IAcfCollection<IAcfLanguageContainer> LangageContainers { get; }

        IAcfLanguageContainer CreateLanguageContainer();

        IAcfTextLanguageContainer CreateTextLanguageContainer();

    }
}
