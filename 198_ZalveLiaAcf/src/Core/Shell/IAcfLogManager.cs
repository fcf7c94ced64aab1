/*
 * Extends the logger factory with one step that configures a given logger from XML settings.
 */
namespace ZalveLia.Acf.Core.Shell
{
    using ZalveLia.Acf.Core.Authoring;

    public interface IAcfLogManager : IAcfLoggerFactory, IAcfFactory, IAcfPart
    {
        void ConfigureXmlLogger(IAcfLogger logger, string logPathFileNameConfigFileName, string logPathFileName, byte[] defaultConfig);
    }
}
