/*
 * Tree node for the project itself. It reads its caption from the project name and its id from the
 * project file of the ProjectManager behind ProjectMgr, and renaming the label renames the
 * project; the cast throws if ProjectMgr is not a ProjectManager.
 */
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.VsxBase.Hierarchy;

namespace ZalveLia.Acf.ProjectType.TreeNodes
{
	internal class NodeAcfProject : AcfTreeNode
	{
		public override string Caption
		{
			get { return ((ProjectManager)ProjectMgr).ProjectName; }
		}

		public override string UniqueId
		{
			get { return ((ProjectManager)ProjectMgr).ProjectFile; }
		}

		public override object GetPropertyObject()
		{
			return new ProjectPropertyObject(ProjectMgr);
		}

		public override void SetEditLabel(string label)
		{
			((ProjectManager)ProjectMgr).Rename(label);
		}

		/// <summary>
		/// The project root can never be removed from the tree.
		/// </summary>
		public override bool CanDeleteItem()
		{
			return false;
		}
	}
}
