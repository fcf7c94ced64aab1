namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// A library: the root element of a project's model. It offers services (096's block selector
    /// asks it for the help link provider).
    /// </summary>
    public interface IAcfLibrary : IAcfSymbolicElement, IAcfServiceProviderElement
    {
    }
}
