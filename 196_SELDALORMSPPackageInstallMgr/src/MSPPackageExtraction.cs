/*
 * Copies a package file into a freshly recreated target folder, opens it with System.IO.Packaging,
 * and writes each part to a file next to the copy. It then percent-decodes the names of the files
 * in that folder and deletes the copy. Extract runs the steps in order. TargetPkfFullPath, which
 * Extract sets first, is the shared state every later step reads. Both top-level steps catch
 * exceptions, log the message and return false.
 */
using SELDALOR.Logger;
using SELDALOR.MSP.Globalization;
using SELDALOR.MSP.PackageToolBase;
using System;
using System.IO;
using System.IO.Packaging;

namespace SELDALOR.MSP.PackageInstallMgr
{
    public class MSPPackageExtraction : IMSPPackageExtraction
    {
        /// <summary>
        /// Upper bound on the bytes asked for in each Read call in CopyStream; the buffer itself is
        /// sized to the whole part.
        /// </summary>
        const int READ_BUFFER_SIZE = 1000;

        private ICCWLogger Logger { get; set; }

        private IMSPFileSystem MSPFileSystem { get; set; }

        private string TargetPkfFullPath { get; set; }


        public MSPPackageExtraction()
        {
            this.Logger = MSPPkgLogger.GetInstallLogger();
            MSPFileSystem = new MSPFileSystem();
        }

        public bool Extract(string packageFileFullPath, string targetFullPath)
        {
            // Example: package "D:\pkgs\a.pkf" and target "C:\out" give "C:\out\a.pkf". This must
            // be set before either step runs, because both read it instead of taking parameters.
            TargetPkfFullPath = Path.Combine(targetFullPath, Path.GetFileName(packageFileFullPath));
            //copy package
            if (!CopySourcePackage(packageFileFullPath, targetFullPath))
            {
                return false;
            }
            // extract package
            if (!ExtracePackage())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 复制安装包到目标位置
        /// </summary>
        /// <param name="packageFileFullPath"></param>
        /// <param name="targetFullPath"></param>
        /// <returns></returns>
        private bool CopySourcePackage(string packageFileFullPath, string targetFullPath)
        {
            try
            {
                //如果文件夹存在，则先删除，后新建
                if (MSPFileSystem.DirectoryExists(targetFullPath))
                {
                    // The target folder is deleted and recreated, so anything left there from an
                    // earlier extraction is discarded before the copy.
                    MSPFileSystem.DirectoryDelete(targetFullPath);
                }
                MSPFileSystem.DirectoryCreate(targetFullPath);

                if (MSPFileSystem.FileExists(TargetPkfFullPath))
                {
                    MSPFileSystem.FileDelete(TargetPkfFullPath);
                }
                MSPFileSystem.CopyFile(packageFileFullPath, TargetPkfFullPath, true);
            }
            catch (Exception ex)
            {
                // Any failure while preparing the folder or copying is logged with the exception
                // message and turned into a false return rather than rethrown.
                Logger.ErrorFormat(MSPPackageInstallMgr.ERROR_EXTRACT_FILE_OPERATION, ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 解压文件包
        /// </summary>
        /// <returns></returns>
        private bool ExtracePackage()
        {
            try
            {
                using (System.IO.Packaging.Package package = System.IO.Packaging.Package.Open(TargetPkfFullPath, FileMode.Open, FileAccess.Read))
                {

                    foreach (PackagePart packagePart in package.GetParts())
                    {
                        // The path of the copied package, not its folder, is passed as the base;
                        // ExtractPart relies on relative URI resolution replacing the file name.
                        ExtractPart(packagePart, TargetPkfFullPath);
                    }
                }

                // Renaming runs while the copied package still exists, so it is among the files
                // listed in the folder; it is deleted only afterwards.
                RenameFiles();

                MSPFileSystem.FileDelete(TargetPkfFullPath);
            }
            catch (Exception ex)
            {
                // On any failure, including the outside-folder check in RenameFiles, the copy is
                // removed and false is returned; parts already written are left in place.
                MSPFileSystem.FileDelete(TargetPkfFullPath);
                Logger.ErrorFormat(MSPPackageInstallMgr.ERROR_EXTRACT_EXCEPTION, ex.Message);
                return false;
            }

            return true;
        }

        private void ExtractPart(PackagePart packagePart, string packageFilename)
        {
            Uri relativeUri = new Uri(packagePart.Uri.ToString().TrimStart(new char[] { '/' }), UriKind.Relative);
            Uri absoluteUri = new Uri(new Uri(packageFilename, UriKind.Absolute), relativeUri);
            
            // Creates any nested folders the part path needs; FileMode.Create then overwrites an
            // existing file of the same name.
            System.IO.Directory.CreateDirectory(Path.GetDirectoryName(absoluteUri.LocalPath));
            
            using (FileStream file = new FileStream(absoluteUri.LocalPath, FileMode.Create))
                CopyStream(packagePart.GetStream(), file);
        }

        private void CopyStream(Stream source, Stream target)
        {
            int BufferOffset = 0;
            int readLenth = 0;
            // The whole part length is cast to int and a buffer of that size is allocated; each
            // read fills the next slice of it at BufferOffset, and the same slice is written out.
            int declength = (int)source.Length;
            byte[] outBuffer = new byte[declength];
            int iBufferSize = declength < READ_BUFFER_SIZE ? declength : READ_BUFFER_SIZE;
            // Example: a 2500-byte part reads 1000, 1000 and 500 bytes; the remaining count then
            // becomes 0, Read returns 0 and the loop ends. An empty part starts with a count of 0
            // and writes nothing.
            while ((readLenth = source.Read(outBuffer, BufferOffset, iBufferSize)) > 0)
            {
                target.Write(outBuffer, BufferOffset, readLenth);
                if (readLenth == 0)
                {
                    break;
                }
                BufferOffset = BufferOffset + readLenth;
                declength = declength - readLenth;
                iBufferSize = declength < READ_BUFFER_SIZE ? declength : READ_BUFFER_SIZE; 
            }
        }

        private void RenameFiles()
        {
            string directoryName = Path.GetDirectoryName(TargetPkfFullPath);
            var files = MSPFileSystem.SearchFilesByFileName(directoryName, "*.*");

            foreach (var file in files)
            {
                //url解码，替换非法字符
                string decodedFile = Uri.UnescapeDataString(file);
                // Percent-escapes are turned back into characters, e.g. "a%20b.txt" becomes "a
                // b.txt". Because decoding can introduce separators or ".." segments, the decoded
                // path is resolved and checked before any rename. The exception then aborts
                // extraction through ExtracePackage's catch.
                if (!IsInsideDirectory(decodedFile, directoryName))
                {
                    throw new InvalidDataException(string.Format("Package part name '{0}' resolves outside the extraction folder.", file));
                }
                MSPFileSystem.RenameFile(file, decodedFile);
            }
        }

        private static bool IsInsideDirectory(string path, string directory)
        {
            string baseDirectory = Path.GetFullPath(directory);
            // The trailing separator stops a sibling folder sharing the prefix from matching: with
            // base "C:\out\", "C:\outside\x" fails while "C:\out\x" passes. The comparison ignores
            // case.
            if (!baseDirectory.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseDirectory += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(path).StartsWith(baseDirectory, StringComparison.OrdinalIgnoreCase);
        }
    }
}
