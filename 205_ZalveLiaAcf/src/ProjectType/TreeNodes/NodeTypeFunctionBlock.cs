/*
 * Node type that lists function blocks beneath the function blocks group. It adds one child per
 * function block POU of the parent's resource and creates NodeFunctionBlock nodes. Its context
 * menu comes from the shell's main menu command set.
 */
using System;
using System.Runtime.InteropServices;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType.Concrete;
using Microsoft.VisualStudio.Shell;

namespace ZalveLia.Acf.ProjectType.TreeNodes
{
	[Guid("581e51b6-88cc-4861-8737-a3a92f9888dc")]
	public class NodeTypeFunctionBlock : AcfTreeNodeType
	{
		public override void InitCommands()
		{
			
		}

		/// <summary>
		/// Reads POUs from the parent's Selection.Resource. A resource that is not an
		/// IAcfPouCollectionProvider adds nothing, and other POU kinds are skipped. For example,
		/// three POUs of which one is an IAcfFunctionBlock yield one child, with that POU as its
		/// element.
		/// </summary>
		protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
		{
			var resource = parentNode.Selection.Resource as IAcfPouCollectionProvider;
			if (resource != null)
			{
				foreach (var pou in resource.Pous)
				{
					if (pou is IAcfFunctionBlock)
					{
						factory.AddChildNode(pou, null);
					}
				}
			}
		}

		public override Guid ContextMenuGuid
		{
            get { return VsMenus.guidSHLMainMenu; }
		}

		public override int ContextMenuId
		{
            get { return 1072; }
		}

		public override Guid StyleDefault
		{
			get { return Styles.FunctionBlockDefault; }
		}

		public override Guid[] Parents
		{
			get { return new[] { NodeTypes.FunctionBlocks }; }
		}

		public override int SortPriority
		{
			get { return NodeTypePriorities.FunctionBlock; }
		}

		public override AcfTreeNode CreateAcfTreeNode()
		{
			return new NodeFunctionBlock();
		}
	}
}
