using ZalveLia.Acf.VsxBase.Project;
using ZalveLia.ObviFen.Core.Authoring;

namespace ZalveLia.JALRITO.RMD.Vsx
{
    /// <summary>
    /// Buildable configuration of a controller project: the configuration factory of the
    /// project document wraps each project configuration in one for the shell's build.
    /// </summary>
    public class CCWBuildableProjectConfiguration : Isa5BuildableProjectConfiguration
    {
        public CCWBuildableProjectConfiguration(ProjectConfiguration config)
            : base(config)
        {
        }
    }
}
