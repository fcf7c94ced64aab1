/*
 * Adds per-element lookups of the active configuration, platform name and project file name.
 */
namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfSolution2 : IAcfSolution
    {
        string GetActiveConfigurationName(IAcfElement element);

        string GetActivePlatformName(IAcfElement element);

        string GetProjectFileName(IAcfElement element);
    }
}
