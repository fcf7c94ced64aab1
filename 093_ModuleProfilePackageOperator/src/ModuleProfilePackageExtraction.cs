/*
 * Unpacks a package in four steps: it recreates the target folder empty, copies the package file
 * into it, writes every part as a file beside that copy, and deletes the copy. Part names resolve
 * relative to the copied package file, and both the written paths and the later unescaped names
 * are checked against the target folder, throwing when one lands outside it. Each step catches
 * exceptions and reports failure as false rather than throwing, and a failed extraction also
 * deletes the copy.
 */
using System;
using System.IO;
using System.IO.Packaging;

namespace ModuleProfilePackageOperator
{
    public class ModuleProfilePackageExtraction : IPackageExtraction
    {
        #region Fields
        /// <summary>
        /// Upper bound on the bytes requested per Read call in CopyStream.
        /// </summary>
        private const int READ_BUFFER_SIZE = 1000;
        private IModuleProfileFileSystem moduleProfileFileSystem;
        /// <summary>
        /// Path of the package copy inside the target folder; Extract sets it before
        /// CopySourcePackage, which reads it.
        /// </summary>
        private string targetPkfFullPath;

        #endregion

        #region Interface Implementation

        public ModuleProfilePackageExtraction()
        {
            moduleProfileFileSystem = new ModuleProfileFileSystem();
        }

        public bool Extract(string packageFileFullPath, string targetFullPath)
        {
            // The copy keeps the package's own file name: C:\in\a.pkg with target D:\out gives
            // D:\out\a.pkg.
            targetPkfFullPath = Path.Combine(targetFullPath, Path.GetFileName(packageFileFullPath));
            //复制源文件到目的路径
            if (!CopySourcePackage(packageFileFullPath, targetFullPath)) return false;

            //解压目的文件
            return ExtracePackage(targetPkfFullPath);
        }

        #endregion

        #region Methods

        private bool CopySourcePackage(string packageFileFullPath, string targetFullPath)
        {
            try
            {
                // An existing target folder is deleted with all its content, so each extraction
                // starts from an empty folder.
                if (moduleProfileFileSystem.DirectoryExists(targetFullPath))
                {
                    moduleProfileFileSystem.DirectoryDelete(targetFullPath);
                }
                moduleProfileFileSystem.DirectoryCreate(targetFullPath);

                if (moduleProfileFileSystem.FileExists(targetPkfFullPath))
                {
                    moduleProfileFileSystem.FileDelete(targetPkfFullPath);
                }
                moduleProfileFileSystem.CopyFile(packageFileFullPath, targetPkfFullPath,true);
            }
            catch (Exception)
            {
                // Any IO failure here becomes false, and extraction is not attempted.
                return false;
            }
            return true;
        }

        private bool ExtracePackage(string targetFullPath)
        {
            try
            {
                //打开包文件
                using (Package package = Package.Open(targetFullPath, FileMode.Open, FileAccess.Read))
                {
                    //提取包部分
                    foreach (PackagePart part in package.GetParts())
                    {
                        // Parts are written one at a time while the package stays open for
                        // reading.
                        ExtractPart(part, targetFullPath);
                    }
                }

                // Runs after the package is closed, so the copy still sits in the folder and is
                // part of the rename pass.
                RenameFiles(targetFullPath);

                //删除包文件
                moduleProfileFileSystem.FileDelete(targetFullPath);
            }
            catch (Exception)
            {
                //删除包文件
                moduleProfileFileSystem.FileDelete(targetFullPath);
                // The copy is deleted on failure as well, but files already written stay in the
                // target folder.
                return false;
            }
            return true;

        }

        private void ExtractPart(PackagePart packagePart, string packageFilename)
        {
            //获取编码过的文件名
            string encodedRelativeFilename = packagePart.Uri.ToString().TrimStart('/');

            // URI of package part relative to package URI
            Uri relativeFilenameUri = new Uri(encodedRelativeFilename, UriKind.Relative);

            // URI of package file
            Uri packageUri = new Uri(packageFilename, UriKind.Absolute);

            // URI of part source file (absolute URI)
            Uri absoluteFilenameUri = new Uri(packageUri, relativeFilenameUri);

            // The part URI resolves against the package file's URI, whose file-name segment it
            // replaces, so /sub/a.xml inside D:\out\a.pkg lands at D:\out\sub\a.xml; a name whose
            // .. segments climb out of D:\out is rejected here.
            if (!IsInsideFolder(absoluteFilenameUri.LocalPath, Path.GetDirectoryName(packageFilename)))
            {
                throw new InvalidDataException("Package part name resolves outside the extraction folder.");
            }

            // Creates the directory of the target file
            Directory.CreateDirectory(Path.GetDirectoryName(absoluteFilenameUri.LocalPath));
            
            // Allows for the reading and writing of files.
            using (FileStream targetFile = new FileStream(absoluteFilenameUri.LocalPath, FileMode.Create))
            {
                // FileMode.Create truncates an existing file of the same name before the part's
                // bytes are written.
                CopyStream(packagePart.GetStream(), targetFile);
            }
        }

        private void CopyStream(System.IO.Stream source, System.IO.Stream target)
        {
            int begionPos = 0;
            int bytesRead = 0;
            // The source must report Length; the buffer holds the whole stream, and each read
            // fills the next slice of it.
            int bytesToRead = (int)source.Length;
            byte[] buffer = new byte[bytesToRead];
            // Reads are capped at READ_BUFFER_SIZE: a 2500-byte part reads as 1000, 1000 and 500,
            // after which the requested count is 0, Read returns 0 and the loop ends.
            int remainingBytes = (bytesToRead < READ_BUFFER_SIZE) ? bytesToRead : READ_BUFFER_SIZE;


            while ((bytesRead = source.Read(buffer, begionPos, remainingBytes)) > 0)
            {
                target.Write(buffer, begionPos, bytesRead);
                if (bytesRead == 0) break;

                begionPos += bytesRead;
                bytesToRead -= bytesRead;
                remainingBytes = (bytesToRead < READ_BUFFER_SIZE) ? bytesToRead : READ_BUFFER_SIZE;
            }
        }

        private void RenameFiles(string targetFullPath)
        {
            // Every file under the package's folder, subfolders included, has its full path
            // unescaped, such as D:\out\my%20file.xml to D:\out\my file.xml, and is moved to that
            // path.
            var targetDir = Path.GetDirectoryName(targetFullPath);
            var files = moduleProfileFileSystem.SearchFilesByFileName(targetDir, "*.*");
            foreach (var file in files)
            {
                var newFileName = Uri.UnescapeDataString(file);
                // Unescaping can introduce separators or .. segments, so the decoded path is
                // checked again before the move.
                if (!IsInsideFolder(newFileName, targetDir))
                {
                    throw new InvalidDataException("Package file name resolves outside the extraction folder.");
                }
                moduleProfileFileSystem.RenameFile(file, newFileName);
            }
        }

        private static bool IsInsideFolder(string path, string folder)
        {
            // Appending a separator to the root stops a sibling such as D:\out2 from matching
            // D:\out; the comparison ignores case.
            var root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
