namespace ZalveLia.Acf.Core.Authoring.Vsc
{
    /// <summary>
    /// Service type of the shell's chain of IAcfQueryVscInfoProviders.
    /// </summary>
    public interface IAcfMainQueryVscInfoProviders
    {
    }
}
