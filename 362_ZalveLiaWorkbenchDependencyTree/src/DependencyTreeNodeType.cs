/*
 * Defines the hidden dependency tree node type. It may sit under resource, program, function and
 * function block nodes, creates DependencyTreeNode instances and adds no commands.
 */
using System;
using System.Runtime.InteropServices;

using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType;
using ZalveLia.Acf.ProjectType.Concrete;

namespace ZalveLia.Workbench.DependencyTree
{
    /// <summary>
    /// DependencyTreeService matches existing nodes against this GUID and asks parent nodes for a
    /// factory with it.
    /// </summary>
    [Guid(DependencyVsct.guidDependencyTreeNodeString)]
    public class DependencyTreeNodeType : AcfTreeNodeType
    {
        protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
        {
            // Ancestor call.
            base.OnParentBuild(parentNode, factory);
        }

        public override void InitCommands()
        {
        }
        
        public override AcfTreeNode CreateAcfTreeNode()
        {
            return new DependencyTreeNode();
        }

        /// <summary>
        /// Reports Guid.Empty and id 0 for the context menu.
        /// </summary>
        public override Guid ContextMenuGuid
        {
            get
            {
                return Guid.Empty;

            }
        }

        public override int ContextMenuId
        {
            get
            { 
                return 0;
            }
        }

        /// <summary>
        /// A new array is built on every read.
        /// </summary>
        public override Guid[] Parents
        {
            get
            {
                return new[]
                {
                    NodeTypes.Resource,
                    NodeTypes.Program,
                    NodeTypes.Function,
                    NodeTypes.FunctionBlock,
                };
            }
        }
    }


}
