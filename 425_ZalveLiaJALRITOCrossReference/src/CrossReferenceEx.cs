using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Workbench.Internal.CrossReference;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace ZalveLia.JALRITO.CrossReference.Api
{
    /// <summary>
    /// Moves the user to where a cross reference is made.
    /// </summary>
    public static class CrossReferenceEx
    {
        /// <summary>
        /// Selects, in the solution tree, the POU that holds the referring element (the given one,
        /// else the reference's own); false when the element has no POU or the tree has no node
        /// for it.
        /// </summary>
        public static bool GotoReference(IWbCrossReference reference, IAcfElement element)
        {
            IAcfElement referring = element ?? (reference == null ? null : reference.Referring);
            IAcfPou pou = referring as IAcfPou ?? (referring == null ? null : referring.GetParentOfType<IAcfPou>());
            IAcfSolution2 solution = SolutionItemsUtil.GetAcfSolution2();
            IAcfTreeNode node = pou == null || solution == null ? null : solution.FindTreeNode(pou);
            if (node == null)
            {
                return false;
            }
            node.Select();
            return true;
        }
    }
}
