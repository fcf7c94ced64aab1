/*
 * Tree node type for a single variable group, allowed only under the VariableGroups node. When its
 * parent node is built, it reads the tag collection from the parent's selected resource and adds
 * one child node for each non-null tag. It also supplies its context menu, default style, sort
 * priority and the NodeVariableGroup node it creates.
 */
namespace ZalveLia.Acf.ProjectType.TreeNodes
{
    using Acf.Core.Authoring;
    using Concrete;
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The base class Guid property reads this value through GetType().GUID, so it identifies this
    /// node type.
    /// </summary>
    [Guid("AB557D66-28AF-42FB-930B-C0F028498BA2")]
    public class NodeTypeVariableGroup : AcfTreeNodeType
    {
        // ReSharper disable once EmptyConstructor
        public NodeTypeVariableGroup()
        {
        }

        #region "Initializer"

        public override void InitCommands()
        {
        }
        #endregion

        protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
        {
            // If the parent's resource does not provide tags, the cast yields null and no children
            // are added.
            var variablesProject = parentNode.Selection.Resource as IAcfTagCollectionProvider;

            if (variablesProject == null) return;

            foreach (var variable in variablesProject.Tags)
            {
                // Null entries are skipped so that each child node gets a real tag.
                if (variable != null)
                    factory.AddChildNode(variable, null);
            }
        }

        #region "Context menu"

        public override Guid ContextMenuGuid
        {
            get
            {
                return Vsx.guidVsxCmdSet;
            }
        }

        public override int ContextMenuId
        {
            get
            {
                return 4129;
            }
        }

        #endregion

        #region "Structure"

        public override Guid[] Parents
        {
            get
            {
                return new[] { NodeTypes.VariableGroups };
            }
        }

        public override Guid StyleDefault
        {
            get
            {
                return Styles.VariableGroupDefault;
            }
        }

        public override int SortPriority
        {
            get
            {
                return NodeTypePriorities.VariableGroups;
            }
        }

        #endregion

        public override AcfTreeNode CreateAcfTreeNode()
        {
            return new NodeVariableGroup();
        }
    }
}
