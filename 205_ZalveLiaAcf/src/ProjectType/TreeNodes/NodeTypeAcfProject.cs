/*
 * Node type for the project root. Its Parents is null rather than empty, it overrides no
 * OnParentBuild, and it creates NodeAcfProject nodes. Its context menu comes from the shell's main
 * menu command set with a fixed id. Its sort priority is the project's.
 */
using System;
using System.Runtime.InteropServices;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType.Concrete;
using Microsoft.VisualStudio.Shell;

namespace ZalveLia.Acf.ProjectType.TreeNodes
{
	[Guid("0adfa06b-49d8-4196-89d3-a71bd294b41b")]
	internal class NodeTypeAcfProject : AcfTreeNodeType
	{
		public override void InitCommands()
		{
			
		}

		public override Guid ContextMenuGuid
		{
            get { return VsMenus.guidSHLMainMenu; }
		}

		public override int ContextMenuId
		{
            get { return 1026; }
		}

		public override Guid StyleDefault
		{
			get { return Styles.ProjectDefault; }
		}

		/// <summary>
		/// Null marks this type as having no parent node types at all.
		/// </summary>
		public override Guid[] Parents { get { return null; } }

		public override int SortPriority
		{
			get { return NodeTypePriorities.Project; }
		}

		public override AcfTreeNode CreateAcfTreeNode()
		{
			return new NodeAcfProject();
		}
	}
}
