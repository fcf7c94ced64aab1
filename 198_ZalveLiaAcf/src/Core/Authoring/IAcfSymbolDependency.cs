namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// Dependency on a symbol defined in another <c>ACF</c> element.
    /// </summary>
    public interface IAcfSymbolDependency : IAcfDependency, IAcfServiceProviderElement, System.IServiceProvider, IAcfElement, IAcfVerifiablePart, IAcfCommentedPart, IAcfNotifyChange, IAcfPart, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IAcfViewpointProvider
    {
        /// <summary>
        /// Name of the symbol that is referenced in the source element.
        /// </summary>
        string SourceSymbol { get; }
    }
}
