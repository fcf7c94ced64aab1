/*
 * Registers a node type that hangs one fixed "Dictionary" child, with no data object, under
 * resource, program, function block and function nodes. The child is drawn in the variable style
 * and has an empty Guid and id zero for its context menu.
 */
namespace ZalveLia.Acf.ProjectType.TreeNodes
{
    using ZalveLia.Acf;
    using ZalveLia.Acf.ProjectType;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.ProjectType.Concrete;
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    
    [Guid("650A448D-5910-4bd4-B461-7695E0D5EA73")]
    public abstract class BaseVariableNodeType : AcfTreeNodeType
    {
        protected BaseVariableNodeType()
        {
        }

        public override void InitCommands()
        {
        }

        protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
        {
            // The name must match BaseVariableNode.UniqueId; being a single call, each parent
            // build adds exactly one such child.
            factory.AddChildNode(null, "Dictionary");
        }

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

        public override Guid[] Parents
        {
            get
            {
                return new Guid[] { NodeTypes.Resource, NodeTypes.Program, NodeTypes.FunctionBlock, NodeTypes.Function };
            }
        }

        public override Guid StyleDefault
        {
            get
            {
                return Styles.Variable;
            }
        }
    }
}
