/*
 * Node type for the programs group under each resource. OnParentBuild adds one element-less child
 * named by the NodePrograms type name, and CreateAcfTreeNode produces a NodePrograms. The context
 * menu is taken from the Vsx command set and the style from Styles.ProgramsDefault.
 */
using System;
using System.Runtime.InteropServices;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType.Concrete;

namespace ZalveLia.Acf.ProjectType.TreeNodes
{
	[Guid("3e4e4685-776c-44c5-a208-0f3649f95056")]
	public class NodeTypePrograms : AcfTreeNodeType
	{
		public override void InitCommands()
		{
		    return;
		}

		protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
		{
			factory.AddChildNode(null, typeof (NodePrograms).Name);
		}

		public override Guid ContextMenuGuid
		{
			get { return Vsx.guidVsxCmdSet; }
		}

		public override int ContextMenuId
		{
			get { return 4099; }
		}

		public override Guid StyleDefault
		{
			get { return Styles.ProgramsDefault; }
		}

		public override Guid[] Parents
		{
			get { return new[] { NodeTypes.Resource }; }
		}

		public override int SortPriority
		{
			get { return NodeTypePriorities.Programs; }
		}

		public override AcfTreeNode CreateAcfTreeNode()
		{
			return new NodePrograms();
		}
	}
}
