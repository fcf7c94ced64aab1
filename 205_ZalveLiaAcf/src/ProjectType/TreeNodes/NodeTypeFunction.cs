/*
 * Builds one tree node per function POU under the Functions folder. The type filters the parent
 * resource's POU collection down to IAcfFunction entries. The node shows the function by name,
 * gives it to the property grid, and deletes it by removing it from the owner's POU binding list.
 */
namespace ZalveLia.Acf.ProjectType.TreeNodes
{
    using System;
    using System.Runtime.InteropServices;

    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Iec61131;
    using ZalveLia.Acf.Globalization;

    using Conc = ZalveLia.Acf.ProjectType.Concrete;

    [Guid("da658eb5-94cc-41ab-9f35-613ccb7ae813")]
    public class NodeTypeFunction : Conc.AcfTreeNodeType
    {
        public override void InitCommands()
        {
        }

        /// <summary>
        /// Reads POUs from the parent's selected resource, not its element. Programs and other POU
        /// kinds in the same collection are skipped, so only functions appear here.
        /// </summary>
        protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
        {
            IAcfPouCollectionProvider resCol = parentNode.Selection.Resource as IAcfPouCollectionProvider;
            if (resCol != null)
            {
                foreach (IAcfPou pou in resCol.Pous)
                {
                    if (pou is IAcfFunction)
                    {
                        factory.AddChildNode(pou, null);
                    }
                }
            }
        }

        public override Guid ContextMenuGuid
        {
            get { return Microsoft.VisualStudio.Shell.VsMenus.guidSHLMainMenu; }
        }
        public override int ContextMenuId
        {
            get { return Microsoft.VisualStudio.Shell.VsMenus.IDM_VS_CTXT_ITEMNODE; }
        }
        public override Guid StyleDefault
        {
            get { return Styles.FunctionDefault; }
        }

        public override Guid[] Parents
        {
            get { return new Guid[] { NodeTypes.Functions }; }
        }
        public override int SortPriority
        {
            get { return NodeTypePriorities.Function; }
        }
        public override AcfTreeNode CreateAcfTreeNode()
        {
            return new NodeFunction();
        }
    }
    /// <summary>
    /// Tree node for one function. All members go through the Pou cast below.
    /// </summary>
    public class NodeFunction : AcfTreeNode
    {
        /// <summary>
        /// Yields null when the selected POU is not a function, and Caption, UniqueId and Delete
        /// would then throw.
        /// </summary>
        private IAcfFunction Pou
        {
            get { return Selection.Pou as IAcfFunction; }
        }

        public override string Caption
        {
            get { return Pou.Name; }
        }
        public override string UniqueId
        {
            get { return Pou.Name; }
        }

        public override object GetPropertyObject()
        {
            return Pou;
        }

        public override bool CanDeleteItem()
        {
            return true;
        }

        /// <summary>
        /// Deletion goes through the parent's BindingList, so list-change listeners see the
        /// removal. The parent must implement IAcfPouCollectionProvider, or prov is null.
        /// </summary>
        public override void Delete()
        {
            IAcfPouCollectionProvider prov = Pou.Parent as IAcfPouCollectionProvider;
            prov.Pous.BindingList.Remove(Pou);
        }
    }
}
