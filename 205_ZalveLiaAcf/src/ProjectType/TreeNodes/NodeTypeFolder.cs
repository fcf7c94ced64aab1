/*
 * Node type for folders. It has no parent node types and no OnParentBuild, takes its context menu
 * from the Vsx command set, and creates NodeFolder nodes.
 */
using System;
using System.Runtime.InteropServices;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType.Concrete;

namespace ZalveLia.Acf.ProjectType.TreeNodes
{
	[Guid("a196a2aa-6bf2-40d5-8005-ac7bb826f715")]
	public class NodeTypeFolder : AcfTreeNodeType
	{
		public override void InitCommands()
		{

		}

		public override Guid ContextMenuGuid
		{
			get { return Vsx.guidVsxCmdSet; }
		}

		public override int ContextMenuId
		{
			get { return 4112; }
		}

		public override Guid[] Parents
		{
			get { return new Guid[] { }; }
		}

		public override Guid StyleDefault
		{
			get { return Styles.FolderDefault; }
		}

		/// <summary>
		/// Folders are the only type here that override the expanded-state style, so an open folder
		/// can be drawn differently from a closed one.
		/// </summary>
		public override Guid StyleExpanded
		{
			get { return Styles.FolderExpanded; }
		}

		public override int SortPriority
		{
			get { return NodeTypePriorities.Folder; }
		}

		public override AcfTreeNode CreateAcfTreeNode()
		{
			return new NodeFolder();
		}
	}
}
