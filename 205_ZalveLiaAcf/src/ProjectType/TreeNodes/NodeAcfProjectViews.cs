/*
 * Fixed tree node for the project-views folder. After initialization it binds its hierarchy node
 * to the Const.PROJECTVIEWS folder under the project folder, and creates that directory on disk if
 * it is missing. Its caption is localized, while both its id and its Url are the same constant. It
 * exposes no property object and cannot be deleted.
 */
using System.IO;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Globalization;
using ZalveLia.Acf.ProjectType.Nodes;
using ZalveLia.Acf.VsxBase.Hierarchy;

namespace ZalveLia.Acf.ProjectType.TreeNodes
{
	internal class NodeAcfProjectViews : AcfTreeNode
	{
		public override void PostInit()
		{
			var projectViewFullPath = System.IO.Path.Combine(ProjectMgr.ProjectFolder, Const.PROJECTVIEWS);
			// The DirectoryInfo is cached on the hierarchy node before the existence check, so
			// later readers of FolderInfo see this path even if Create throws.
			HierarchyNode.FolderInfo = new DirectoryInfo(projectViewFullPath);
			if (!HierarchyNode.FolderInfo.Exists)
			{
				HierarchyNode.FolderInfo.Create();
			}
		}

		public override string Caption
		{
			get { return global::ZalveLia.Acf.Globalization.Vsx.SolutionExplorerNodeCaptionProjectViews; }
		}

		public override string UniqueId
		{
			get { return Const.PROJECTVIEWS; }
		}

		public override string Url
		{
			get
			{
				return Const.PROJECTVIEWS;
			}
		}

		public override object GetPropertyObject()
		{
			return null;
		}

		public override bool CanDeleteItem()
		{
			return false;
		}
	}
}
