/*
 * Two-phase rename hook for POUs, called before and after the name changes.
 */
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;

namespace SELDALOR.Framework.AutoRenamePackage
{
    public interface IPouRefactorService
    {
        void PrePouRename(IAcfPou pou, IAcfSolution2 solution);

        void PostPouRename(IAcfPou pou);
    }
}
