/*
 * Describes a service that runs a pre-build step on a selection and reports flags for threading,
 * rebuild and clean.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfPreBuildManager : IAcfService, IAcfPart
    {
        void PreBuild(IAcfSelection node);
        bool IsUseThread { get; }
        bool IsAllowRebuild { get; }
        bool IsAllowClean { get; }
    }
}
