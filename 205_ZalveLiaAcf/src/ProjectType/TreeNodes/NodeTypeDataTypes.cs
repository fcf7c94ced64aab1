/*
 * Node type for the data types group under each library. OnParentBuild adds one element-less child
 * per library node with the Const.DATA_TYPES string, which NodeDataTypes also returns as its
 * UniqueId. CreateAcfTreeNode yields a NodeDataTypes. Its context menu comes from the Vsx command
 * set with a fixed id.
 */
using System;
using System.Runtime.InteropServices;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType.Concrete;

namespace ZalveLia.Acf.ProjectType.TreeNodes
{
	[Guid("39d1c067-c205-4c3d-8d94-671a7276f415")]
	public class NodeTypeDataTypes : AcfTreeNodeType
	{
		public override void InitCommands()
		{
			
		}

		protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
		{
            factory.AddChildNode(null, Const.DATA_TYPES);
		}

		public override Guid ContextMenuGuid
		{
			get { return Vsx.guidVsxCmdSet; }
		}

		public override int ContextMenuId
		{
			get { return 4125; }
		}

		public override Guid StyleDefault
		{
			get { return Styles.DataTypes; }
		}

		public override Guid[] Parents
		{
			get { return new[] { NodeTypes.Library }; }
		}

		public override int SortPriority
		{
			get { return NodeTypePriorities.DataTypes; }
		}

		public override AcfTreeNode CreateAcfTreeNode()
		{
			return new NodeDataTypes();
		}
	}
}
