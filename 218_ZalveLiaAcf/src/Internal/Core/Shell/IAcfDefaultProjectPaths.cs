/*
 * Declares the default folders for creating and opening projects, and a provider that supplies
 * them.
 */
namespace ZalveLia.Acf.Internal.Core.Shell
{
    public interface IAcfDefaultProjectPaths
    {
        string NewProjectPath { get; }
        string OpenProjectPath { get; }
    }

    public interface IAcfDefaultProjectPathsProvider
    {
        IAcfDefaultProjectPaths DefaultProjectPaths { get; }
    }
}
