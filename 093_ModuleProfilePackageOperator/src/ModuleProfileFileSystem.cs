/*
 * Implements the file-system contract mostly by forwarding each member to the static Directory,
 * File and Path methods, so their exceptions reach the caller unchanged. Two members add logic:
 * CopyFolder walks a folder tree recursively and overwrites files at the destination, and
 * IsFileInUse probes a file by trying to open it exclusively and swallows any failure. The class
 * holds no state, so the other classes can create instances lazily whenever one is needed.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace ModuleProfilePackageOperator
{
    public class ModuleProfileFileSystem : IModuleProfileFileSystem
    {
        public bool DirectoryExists(string dir)
        {
            return Directory.Exists(dir);
        }

        public void DirectoryDelete(string dir)
        {
            // Deletes recursively, so everything inside the folder goes with it; extraction relies
            // on this to start from an empty target folder.
            Directory.Delete(dir, true);
        }

        public void DirectoryCreate(string dir)
        {
            Directory.CreateDirectory(dir);
        }

        public string GetDirectoryRoot(string path)
        {
            return Directory.GetDirectoryRoot(path);
        }

        public string GetDirectoryParent(string path)
        {
            // For a root path Directory.GetParent yields null, so the ToString call throws
            // NullReferenceException there.
            return Directory.GetParent(path).ToString();
        }

        public string[] GetDirectoryFiles(string path, string searchPattern, SearchOption searchOption)
        {
            return Directory.GetFiles(path, searchPattern, searchOption);
        }

        public bool FileExists(string filename)
        {
            return File.Exists(filename);
        }

        public void FileDelete(string filename)
        {
            File.Delete(filename);
        }

        public void CopyFile(string sourcefilename, string destinationfilename)
        {
            File.Copy(sourcefilename, destinationfilename);
        }

        public void CopyFile(string sourcefilename, string destinationfilename, bool overwrite)
        {
            File.Copy(sourcefilename, destinationfilename, overwrite);
        }

        /// <summary>
        /// 复制文件夹及文件
        /// </summary>
        /// <param name="sPath"></param>
        /// <param name="dPath"></param>
        public void CopyFolder(string sPath, string dPath)
        {
            // Unescapes the specified path
            var destPath = Uri.UnescapeDataString(dPath);

            // The destination is unescaped first, so percent-encoded names such as %20 become
            // literal characters before the folder is created.
            if (!Directory.Exists(destPath))
            {
                Directory.CreateDirectory(destPath);//目标目录不存在则创建
            }

            var dir = new DirectoryInfo(sPath);
            // Files at this level are copied with overwrite set, so existing destination files are
            // replaced instead of raising an error.
            foreach (var file in dir.GetFiles())
            {
                //覆盖模式   

                file.CopyTo(destPath + @"\" + file.Name, true);
            }
            // Each subfolder recurses with its own destination under destPath, mirroring the tree
            // depth first; the recursive call unescapes the joined path again.
            foreach (var subdir in dir.GetDirectories())
            { 
                //复制子目录递归
                CopyFolder(subdir.FullName, destPath + @"//" + subdir.Name);
            }
        }

        public string[] SearchFilesByFileName(string searchFileDir, string filename)
        {
            // Searches the folder and all its subfolders, treating filename as a search pattern,
            // so *.* matches every file.
            return Directory.GetFiles(searchFileDir, filename, SearchOption.AllDirectories);
        }

        public string GetExtension(string path)
        {
            return Path.GetExtension(path);
        }

        public string GetFullPath(string path)
        {
            return Path.GetFullPath(path);
        }

        public string GetFileName(string path)
        {
            return Path.GetFileName(path);
        }

        public string PathCombine(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }

        public bool IsFileInUse(string fileName)
        {
            // Starts as true and flips only after the exclusive open succeeds, so any exception,
            // whether from a lock, a missing file or denied access, reports the file as in use.
            bool inUse = true;

            FileStream fs = null;
            try
            {
                // FileShare.None makes this open fail while any other handle holds the file.
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None);
                inUse = false;
            }
            catch { }
            finally
            {
                // The probe handle is closed at once so the check itself doesn't leave the file
                // locked.
                if (fs != null)
                    fs.Close();
            }
            return inUse;
        }

        public void RenameFile(string oldFileName, string newFileName)
        {
            File.Move(oldFileName, newFileName);
        }
    }
}
