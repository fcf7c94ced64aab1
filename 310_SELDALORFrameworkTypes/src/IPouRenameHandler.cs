/*
 * Callback pair for checking whether a POU is referenced and for handling its rename.
 */
using ZalveLia.Acf.Control;

namespace SELDALOR.Framework.Types
{
    public interface IPouRenameHandler
    {
        bool IsPouReferenced(IAcfPou pou);

        void OnPouRenamed(IAcfPou pou);
    }
}
