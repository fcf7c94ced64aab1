/*
 * Abstracts the directory, file and path operations that the package tools use, so callers can
 * depend on an interface instead of System.IO directly. MSPFileSystem implements it by forwarding
 * each call to Directory, File or Path.
 */
using System.IO;

namespace SELDALOR.MSP.PackageToolBase
{
    /// <summary>
    /// Interface for interacting with file system.
    /// </summary>
    public interface IMSPFileSystem
    {
        bool DirectoryExists(string dir);
        void DirectoryDelete(string dir);
        void DirectoryCreate(string dir);

        string GetDirectoryRoot(string path);
        string GetDirectoryParent(string path);
        string[] GetDirectoryFiles(string path, string searchPattern, SearchOption searchOption);

        bool FileExists(string filename);
        void FileDelete(string filename);
        /// <summary>
        /// This overload takes no overwrite flag; the three-argument overload lets the caller
        /// choose whether an existing destination is replaced.
        /// </summary>
        void CopyFile(string Sourcefilename, string Destinationfilename);
        void CopyFolder(string sPath, string dPath);
        void CopyFile(string Sourcefilename, string Destinationfilename, bool overwrite);
        string[] SearchFilesByFileName(string searchFileDir, string filename);

        string GetExtension(string path);
        string GetFullPath(string path);
        string GetFileName(string path);
        string PathCombine(string path1, string path2);

        /// <summary>
        /// True means the file could not be opened exclusively for reading, for any reason;
        /// MSPFileSystem shows how a failed open is reported.
        /// </summary>
        bool IsFileInUse(string fileName);
        void RenameFile(string oldFileName, string newFileName);
    }
}
