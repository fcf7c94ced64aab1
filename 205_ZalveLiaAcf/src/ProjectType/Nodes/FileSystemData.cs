/*
 * Pairs an MSBuild BuildItem with a file or directory entry from System.IO so both are passed
 * together; either can be swapped through its property, and no check keeps the two consistent.
 */
using Microsoft.Build.BuildEngine;

namespace ZalveLia.Acf.ProjectType.Nodes
{
    public class FileSystemData
    {
        private BuildItem _buildItem;
        private System.IO.FileSystemInfo _fileSystem;

        public FileSystemData(BuildItem buildItem, System.IO.FileSystemInfo fileSystem)
        {
            _buildItem = buildItem;
            _fileSystem = fileSystem;
        }

        public BuildItem BuildItem
        {
            get { return _buildItem; }
            set { _buildItem = value; }
        }

        public System.IO.FileSystemInfo FileSystem
        {
            get { return _fileSystem; }
            set { _fileSystem = value; }
        }
    }
}
