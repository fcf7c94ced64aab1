/*
 * Tree node for a directory under the project. It is mirrored on disk and, while it has no child
 * nodes, as a Folder item in the build project. The directory and its optional build item come
 * from the FileSystemData in Selection.Tag, bound lazily by FolderInfo and cached in
 * HierarchyNode.FolderInfo. File and folder children call EnsureBuildItem on their parent from
 * PostInit, which adds, updates or drops this folder's item depending on whether it has children.
 */
using System;
using System.IO;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Globalization;
using ZalveLia.Acf.ProjectType.Nodes;
using ZalveLia.Acf.VsxBase.Extensions;
using ZalveLia.Acf.VsxBase.Hierarchy;

namespace ZalveLia.Acf.ProjectType.TreeNodes
{
	public class NodeFolder : AcfTreeNode
	{
		/// <summary>
		/// On first access, while HierarchyNode.FolderInfo is null, this getter stores
		/// Selection.Tag's FileSystemData in _data. It normalizes the build item's Include with
		/// Format(true) when that differs and caches the DirectoryInfo. _data is assigned nowhere
		/// else.
		/// </summary>
		DirectoryInfo FolderInfo
		{
			get
			{
				if (HierarchyNode.FolderInfo == null)
				{
					_data = Selection.Tag as FileSystemData;
					if (_data.BuildItem != null)
					{
						var include = _data.BuildItem.Include.Format(true);
						if (_data.BuildItem.Include != include)
						{
							_data.BuildItem.Include = include;
						}
					}
					HierarchyNode.FolderInfo = (DirectoryInfo)_data.FileSystem;
				}
				return HierarchyNode.FolderInfo;
			}
		}

		FileSystemData _data;

		/// <summary>
		/// Forces the lazy binding, then lets a parent folder re-check its build item now that it
		/// has this child.
		/// </summary>
		public override void PostInit()
		{
			var info = FolderInfo;

			var parent = Parent as NodeFolder;
			if (parent != null)
				parent.EnsureBuildItem();
		}

		public override string Caption
		{
			get { return FolderInfo.Name; }
		}

		public override string UniqueId
		{
			get { return FolderInfo.Name; }
		}

		public override object GetPropertyObject()
		{
			return null;
		}

		public override string GetEditLabel()
		{
			return FolderInfo.Name;
		}

		public override void SetEditLabel(string label)
		{
			var folderInfo = FolderInfo;

			var oldName = folderInfo.Name;
			// A name identical including case changes nothing.
			if (string.Equals(oldName, label, StringComparison.InvariantCulture))
				return;

			// True when only the letter case differs, for example Src to src; the existence check
			// is then skipped because the target resolves to this same folder.
			var caseChange = string.Equals(oldName, label, StringComparison.InvariantCultureIgnoreCase);

			var newName = System.IO.Path.Combine(folderInfo.Parent.FullName, label);
			var newFolder = new DirectoryInfo(newName);

			// Cannot create another file with the same name.
			if (!caseChange && newFolder.Exists)
			{
				throw new ArgumentException(string.Format("File {0} already exist", label));
			}

			// A case-only rename goes through a random temporary name in the same parent. This
			// keeps the final MoveTo from targeting a path that equals the source apart from case.
			if (caseChange)
			{
				folderInfo.MoveTo(System.IO.Path.Combine(folderInfo.Parent.FullName, System.IO.Path.GetRandomFileName()));
			}
			folderInfo.MoveTo(newFolder.FullName);

			// Only a folder that currently holds a build item (a leaf folder) gets its Include
			// rewritten relative to the project folder.
			if (_data.BuildItem != null)
			{
				var folder = new DirectoryInfo(ProjectMgr.ProjectFolder);
				_data.BuildItem.Include = folder.MakeRelative(newFolder);
			}
		}

		/// <summary>
		/// Recomputes the folder from Url.Format(true). EnsureBuildItem first creates, updates or
		/// drops the build item for that url, then the url under ProjectMgr.ProjectFolder replaces
		/// the cached DirectoryInfo.
		/// </summary>
		public override void UpdateBuildItem(string projectFolder)
		{
			//Ensure that the build item is correct
			var url = this.Url.Format(true);
			EnsureBuildItem();

			_data.FileSystem = new DirectoryInfo(System.IO.Path.Combine(ProjectMgr.ProjectFolder, url));
			HierarchyNode.FolderInfo = (DirectoryInfo)_data.FileSystem;
		}

		public override bool CanDeleteItem()
		{
			return true;
		}

		/// <summary>
		/// The build item leaves the project even when the folder itself stays on disk because it
		/// is not empty.
		/// </summary>
		public override void Delete()
		{
			// Remove data from Project
			if (_data.BuildItem != null)
			{
				HierarchyNode.ProjectManager.BuildProject.RemoveItem(_data.BuildItem);
			}

			// Remove data in FileSystem. We only remove empty folders in InSight
			var info = FolderInfo.GetFileSystemInfos();
			if (info.Length == 0)
			{
				FolderInfo.Delete();
			}
		}

		/// <summary>
		/// Keeps the rule that a folder carries a Const.FOLDER build item only while it has no
		/// child nodes. For example, an empty folder gets AddNewItem(Const.FOLDER, url); once a
		/// file node under it calls this, Nodes.Count is 1, so the item is removed and nulled. A
		/// leaf that already has an item gets its Include reset to the current url. Requires _data,
		/// so FolderInfo must have been read first.
		/// </summary>
		internal void EnsureBuildItem()
		{
			var url = Url.Format(true);
			if (Nodes.Count == 0)
			{
				// Create or Update the build item
				if (_data.BuildItem == null)
				{
					_data.BuildItem = ProjectMgr.BuildProject.AddNewItem(Const.FOLDER, url);
				}
				else
				{
					_data.BuildItem.Include = url;
				}
			}
			else if (_data.BuildItem != null)
			{
				// Remove the build item
				ProjectMgr.BuildProject.RemoveItem(_data.BuildItem);
				_data.BuildItem = null;
			}
		}
	}

}
