/*
 * Collects direct variables typed as the partial interface, which needs only a location, and
 * creates them with CreateDirectVariable; it is not a service provider element.
 */
namespace ZalveLia.Acf.Control
{
    public interface IAcfDirectVariableCollectionProvider : IAcfCollectionProvider, IAcfElement, Core.Authoring.IAcfVerifiablePart, Core.Authoring.IAcfCommentedPart, IAcfNotifyChange, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfViewpointProvider, IAcfPartFactory, IAcfFactory, IAcfPart
    {
        IAcfCollection<IAcfPartialDirectVariable> DirectVariables { get; }

        IAcfPartialDirectVariable CreateDirectVariable();
    }
}
