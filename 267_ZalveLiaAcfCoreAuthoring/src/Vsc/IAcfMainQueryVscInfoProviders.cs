namespace ZalveLia.Acf.Core.Authoring.Vsc
{
    /// <summary>
    /// Service type of the shell's chain of IAcfQueryVscInfoProviders; the chain answers as one of them.
    /// </summary>
    public interface IAcfMainQueryVscInfoProviders : IAcfQueryVscInfoProviders
    {
    }
}
