/*
 * Reports through one read-only flag whether something is a shared library.
 */
namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfSharedLibraryIndicator
    {
        bool IsSharedLibrary { get; }
    }
}
