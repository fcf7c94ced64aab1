/*
 * Implements IMSPFileSystem by passing each call straight to the System.IO Directory, File and
 * Path classes, so their exceptions reach the caller unchanged. Only two methods add logic of
 * their own: CopyFolder copies a tree recursively, and IsFileInUse probes a file by trying to open
 * it exclusively.
 */
using System;
using System.IO;

namespace SELDALOR.MSP.PackageToolBase
{
    public class MSPFileSystem : IMSPFileSystem
    {
        public bool DirectoryExists(string dir)
        {
            return Directory.Exists(dir);
        }

        public void DirectoryDelete(string dir)
        {
            // The true flag deletes the directory together with all its files and subdirectories.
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

        /// <summary>
        /// Copies the specified Source file to the specified  location.
        /// </summary>
        /// <param name="Sourcefilename">The name of the file to be copied, including its full path (Source file)</param>
        /// <param name="Destinationfilename">The destination file name (Destination file).</param>
        public void CopyFile(string Sourcefilename, string Destinationfilename)
        {
            // File.Copy throws if the destination already exists, because this overload never
            // overwrites.
            File.Copy(Sourcefilename, Destinationfilename);
        }

        /// <summary>
        /// Copies the specified Source file to the specified  location.
        /// </summary>
        /// <param name="Sourcefilename">The name of the file to be copied, including its full path (Source file)</param>
        /// <param name="Destinationfilename">The destination file name (Destination file).</param>
        public void CopyFile(string Sourcefilename, string Destinationfilename, bool overwrite)
        {
            File.Copy(Sourcefilename, Destinationfilename, overwrite);
        }

        /// <summary>
        /// Copies depth first. Each level creates the destination directory if needed, copies the
        /// files directly inside sPath, and then recurses into each subdirectory.
        /// </summary>
        public void CopyFolder(string sPath,string dPath)
        {
            // Percent escapes in the destination are decoded, for example "My%20Folder" becomes
            // "My Folder". sPath is used as given.
            string dir = Uri.UnescapeDataString(dPath);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            DirectoryInfo sDir = new DirectoryInfo(sPath);

            foreach (FileInfo file in sDir.GetFiles())
            {
                // Passing true replaces files that already exist in the destination, so copying
                // the same tree again overwrites earlier copies.
                file.CopyTo(dir + "\\" + file.Name,true);
            }
            foreach (DirectoryInfo subSDir in sDir.GetDirectories())
            {
                CopyFolder(subSDir.FullName, dir + "//" + subSDir.Name);
            }
        }
        
        public string[] SearchFilesByFileName(string searchFileDir, string filename)
        {
            // The filename argument is used as a search pattern, so wildcards such as "*.xml"
            // match, and every subdirectory is searched as well.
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
            // Starts at true and becomes false only after the exclusive open succeeds. A missing
            // file, denied access or a sharing violation all leave the result as true.
            bool result = true;
            FileStream fs = null;

            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None);
                result = false;
            }
            catch { }
            finally
            {
                // The probe stream is closed at once, so a successful check does not itself keep
                // the file locked.
                if (fs != null) fs.Close();
            }

            return result;
        }
        
        public void RenameFile(string oldFileName, string newFileName)
        {
            // File.Move renames in place when both names share a directory, and moves the file
            // otherwise.
            File.Move(oldFileName, newFileName);
        }
    }
}
