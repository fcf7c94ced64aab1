/*
 * Two-phase variable rename: Pre captures references under the old name, and Post applies the new
 * name to them.
 */
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;

namespace SELDALOR.Framework.AutoRenamePackage
{
    public interface IVariableRefactorService
    {
        void PreVariableRename(IAcfVariable variable, IAcfSolution2 solution);

        void PostVariableRename(IAcfVariable variable);
    }
}
