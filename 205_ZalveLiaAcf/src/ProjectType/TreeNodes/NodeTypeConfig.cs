/*
 * Adds one tree node per configuration under a library node. The node type enumerates the
 * configurations that the parent's selected element provides and registers each with the factory.
 * Each resulting NodeConfig reads its caption, id and property object from the configuration in
 * its selection.
 */
namespace ZalveLia.Acf.ProjectType.TreeNodes
{
    using System;
    using System.Runtime.InteropServices;

    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.Control.Iec61131;

    using Conc = ZalveLia.Acf.ProjectType.Concrete;

    [Guid("fc667a2d-db8a-44c2-95ac-6d5cc0972afa")]
    public class NodeTypeConfig : Conc.AcfTreeNodeType
    {
        public NodeTypeConfig()
        {
        }

        public override void InitCommands()
        {
        }

        /// <summary>
        /// Parents that do not provide configurations get no children. Each configuration is added
        /// with a null second argument, in the order the collection returns them.
        /// </summary>
        protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
        {

            IAcfConfigurationCollectionProvider resCol = parentNode.Selection.Element as IAcfConfigurationCollectionProvider;
            if (resCol != null)
            {
                foreach (IAcfConfiguration config in resCol.Configurations)
                {
                    factory.AddChildNode(config, null);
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
            get { return Styles.ConfigDefault; }
        }
        /// <summary>
        /// Only library nodes can hold configuration nodes.
        /// </summary>
        public override Guid[] Parents
        {
            get { return new Guid[] { NodeTypes.Library }; }
        }
        public override int SortPriority
        {
            get { return NodeTypePriorities.Configuration; }
        }
        public override AcfTreeNode CreateAcfTreeNode()
        {
            return new NodeConfig();
        }
    }

    public class NodeConfig : AcfTreeNode
    {
        public NodeConfig() : base()
        {
        }

        /// <summary>
        /// Every member below reads the configuration from the node's selection, so a selection
        /// without a configuration makes them throw on .Name.
        /// </summary>
        private IAcfConfiguration Config
        {
            get { return Selection.Configuration; }
        }

        public override string Caption
        {
            get { return Config.Name; }
        }
        /// <summary>
        /// The id equals the caption, so configurations that share a name get the same UniqueId.
        /// </summary>
        public override string UniqueId
        {
            get { return Config.Name; }
        }

        public override object GetPropertyObject()
        {
            return Selection.Configuration;
        }
    }
}
