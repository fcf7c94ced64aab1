/*
 * Node type for the project-views folder, declared as a child of the project node type. It uses
 * the Vsx command set for its context menu and creates NodeProjectViews nodes.
 */
using System;
using System.Runtime.InteropServices;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType.Concrete;

namespace ZalveLia.Acf.ProjectType.TreeNodes
{
	[Guid("842e4ad0-d583-4db9-ad01-7e9a94b80357")]
	internal class NodeTypeAcfProjectViews : AcfTreeNodeType
	{
		public override void InitCommands()
		{
			
		}

		/// <summary>
		/// Adds exactly one child for each parent being built, with no element and the
		/// Const.PROJECTVIEWS string. This is the same constant NodeAcfProjectViews uses for its
		/// id, Url and folder name.
		/// </summary>
		protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
		{
			factory.AddChildNode(null, Const.PROJECTVIEWS);
		}

		public override Guid ContextMenuGuid
		{
			get { return Vsx.guidVsxCmdSet; }
		}

		public override int ContextMenuId
		{
			get { return 4123; }
		}

		public override Guid[] Parents
		{
			get { return new[] { NodeTypes.AcfProject }; }
		}

		public override Guid StyleDefault
		{
			get { return Styles.ProjectViews; }
		}

		public override int SortPriority
		{
			get { return NodeTypePriorities.ProjectViews; }
		}

		public override AcfTreeNode CreateAcfTreeNode()
		{
			return new NodeProjectViews();
		}
	}
}
