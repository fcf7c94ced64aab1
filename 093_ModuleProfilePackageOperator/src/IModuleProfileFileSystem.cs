/*
 * Abstracts the file and directory operations the packaging classes use, so the packer, builder
 * and part-file code reach the disk only through this contract; the implementation given forwards
 * most members straight to System.IO.
 */
using System.IO;

namespace ModuleProfilePackageOperator
{
    public interface IModuleProfileFileSystem
    {
        bool DirectoryExists(string dir);

        void DirectoryDelete(string dir);

        void DirectoryCreate(string dir);

        string GetDirectoryRoot(string path);

        string GetDirectoryParent(string path);

        string[] GetDirectoryFiles(string path, string searchPattern, SearchOption searchOption);

        bool FileExists(string filename);

        void FileDelete(string filename);

        void CopyFile(string Sourcefilename, string Destinationfilename);

        void CopyFolder(string sPath, string dPath);

        void CopyFile(string Sourcefilename, string Destinationfilename, bool overwrite);

        string[] SearchFilesByFileName(string searchFileDir, string filename);

        string GetExtension(string path);

        string GetFullPath(string path);

        string GetFileName(string path);

        string PathCombine(string path1, string path2);

        /// <summary>
        /// Reports whether the file can't be opened for exclusive read; the packer calls it only
        /// after confirming the file exists.
        /// </summary>
        bool IsFileInUse(string fileName);
        void RenameFile(string oldFileName, string newFileName);
    }
}
