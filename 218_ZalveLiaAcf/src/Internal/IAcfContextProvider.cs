/*
 * Declares a provider of the element used as the current context.
 */
namespace ZalveLia.Acf.Internal
{
    public interface IAcfContextProvider
    {
        IAcfElement Context { get; }
    }
}
