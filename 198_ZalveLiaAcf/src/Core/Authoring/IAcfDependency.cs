namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// Dependency between any element in <c>ACF</c>.
    /// </summary>
    public interface IAcfDependency : IAcfServiceProviderElement, System.IServiceProvider, IAcfElement, IAcfVerifiablePart, IAcfCommentedPart, IAcfNotifyChange, IAcfPart, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfViewpointProvider
    {
        /// <summary>
        /// The <c>ACF Id</c> of the element indirectly represented by this instance of <c>Acf</c> dependency.
        /// </summary>
        IAcfPersistId SourceId { get; set; }
    }
}
