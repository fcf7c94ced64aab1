/*
 * Checks whether a variable is referenced and handles its rename, receiving the previous name.
 */
using ZalveLia.Acf.Control;

namespace SELDALOR.Framework.Types
{
    public interface IVariableRenameHandler
    {
        bool IsVariableReferenced(IAcfVariable variable);

        void OnVariableRenamed(IAcfVariable variable, string oldName);
    }
}
