/*
 * Tree node for one file on disk that is also an item of the build project. The file and its build
 * item arrive through the FileSystemData in Selection.Tag, which the FileSystemInfo getter reads
 * on first use and caches in HierarchyNode.FileInfo. Renaming, updating and deleting keep the disk
 * file and the build item's Include in step. Initialization asks a parent folder node to re-check
 * its own build item.
 */
using System;
using System.IO;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType.Nodes;
using ZalveLia.Acf.VsxBase.Extensions;
using ZalveLia.Acf.VsxBase.Hierarchy;

namespace ZalveLia.Acf.ProjectType.TreeNodes
{
	public class NodeFile : AcfTreeNode
	{
		/// <summary>
		/// Binds the node lazily: while HierarchyNode.FileInfo is null it stores Selection.Tag's
		/// FileSystemData in _data, rewrites the build item's Include to its Format(true) form when
		/// that differs, and caches the file. The cast throws if FileSystem holds a directory.
		/// Members that read _data depend on this getter having run first.
		/// </summary>
		FileInfo FileSystemInfo
		{
			get
			{
				if (HierarchyNode.FileInfo == null)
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
					HierarchyNode.FileInfo = (FileInfo)_data.FileSystem;
				}
				return HierarchyNode.FileInfo;
			}
		}
		/// <summary>
		/// Set only by the FileSystemInfo getter; its BuildItem may be null.
		/// </summary>
		FileSystemData _data;

		/// <summary>
		/// Reading FileSystemInfo forces the lazy binding so _data is set. A NodeFolder parent then
		/// re-evaluates its build item, because it now has a child node.
		/// </summary>
		public override void PostInit()
		{
			var includePath = FileSystemInfo;
			var include = _data.BuildItem != null ? _data.BuildItem.Include.Format(true) : null;

			var parent = Parent as NodeFolder;
			if (parent != null)
				parent.EnsureBuildItem();
		}

		public override string Caption
		{
			get { return FileSystemInfo.Name; }
		}

		public override string UniqueId
		{
			get { return FileSystemInfo.Name; }
		}

		public override int ImageIndex
		{
			get
			{
				// The icon comes from the style registered for the file's extension, shifted by
				// the tree's image offset; for example, style index 3 with offset 10 gives image
				// 13.
				var acfStyle = TreeSingleton.Instance.StyleService.GetExtensionStyle(FileSystemInfo.FullName);
				var imageIndex = acfStyle.Index + TreeSingleton.Instance.ImageOffset;
				return imageIndex;
			}
		}

		public override object GetPropertyObject()
		{
			return null;
		}

		public override string GetEditLabel()
		{
			return FileSystemInfo.Name;
		}

		public override void SetEditLabel(string label)
		{
			var fileSystemInfo = FileSystemInfo;

			var oldName = fileSystemInfo.Name;
			// A name identical including case changes nothing.
			if (string.Equals(oldName, label, StringComparison.InvariantCulture))
				return;

			// A case-insensitive match means only the letter case changes, as in readme.txt to
			// ReadMe.txt. The existence check below is then skipped, because the target path can
			// resolve to this same file.
			var caseChange = string.Equals(oldName, label, StringComparison.InvariantCultureIgnoreCase);

			// The label is taken as a bare name in the file's current directory.
			var newName = System.IO.Path.Combine(fileSystemInfo.Directory.FullName, label);
			var newFileSystem = new FileInfo(newName);

			// Cannot create another file with the same name.
			if (!caseChange && newFileSystem.Exists)
			{
				throw new ArgumentException(string.Format("File {0} already exist", label));
			}

			// With no build item the rename stops before any change on disk.
			if (_data.BuildItem == null)
			{
				throw new ArgumentException(string.Format("Could not rename the file!", label));
			}

			// The disk move happens before Include is rewritten, so if MoveTo throws the build
			// item keeps its old path. FileInfo.MoveTo also repoints this cached instance, so
			// Caption shows the new name.
			fileSystemInfo.MoveTo(newFileSystem.FullName);

			var folder = new DirectoryInfo(ProjectMgr.ProjectFolder);
			// Include is recomputed from the project folder and the moved file via MakeRelative.
			_data.BuildItem.Include = folder.MakeRelative(newFileSystem);
		}

		/// <summary>
		/// Re-derives the file from the node's Url. Url.Format(false) becomes the new Include when
		/// a build item exists, and the same url under ProjectMgr.ProjectFolder replaces both
		/// _data.FileSystem and the cached FileInfo. Requires _data to be bound already.
		/// </summary>
		public override void UpdateBuildItem(string projectFolder)
		{
			// Update the build item
			var url = this.Url.Format(false);
			if (_data.BuildItem != null)
			{
				_data.BuildItem.Include = url;
			}

			// Update the data in the HierarchyNode
			_data.FileSystem = new FileInfo(System.IO.Path.Combine(ProjectMgr.ProjectFolder, url));
			HierarchyNode.FileInfo = (FileInfo)_data.FileSystem;
		}

		public override bool CanDeleteItem()
		{
			return true;
		}

		/// <summary>
		/// The project item is removed before the disk delete, so a failing delete leaves the file
		/// on disk but outside the project.
		/// </summary>
		public override void Delete()
		{
			var oSIBuildProject = HierarchyNode.ProjectManager.BuildProject;
			// Remove data from Project
			oSIBuildProject.RemoveItem(_data.BuildItem);

			// Remove data in FileSystem
			var fileSystemInfo = FileSystemInfo;
			fileSystemInfo.Delete();
		}
	}
}
