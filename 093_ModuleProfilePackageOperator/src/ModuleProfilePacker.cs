/*
 * Writes the files in PackagingFiles into one package file and reports the result as a string:
 * empty on success, otherwise a localized message from PackageOperator. Before creating the
 * package it checks for a null file list, a blank package name, and an existing file held open
 * elsewhere; creation then replaces any existing file at that path. Each file becomes one part,
 * its bytes copied through a chunked stream copy, and the first file that fails stops the run and
 * returns its exception message.
 */
using System.IO.Packaging;
using System.IO;
using System.Windows;
using System.Collections.Generic;
using ModuleProfileTool.Globalization;

namespace ModuleProfilePackageOperator
{
    public class ModuleProfilePacker : IModuleProfilePacker
    {
        #region Fields

        private IModuleProfileFileSystem mspIOSystem;
        /// <summary>
        /// Upper bound on the bytes requested per Read when copying a file into a part.
        /// </summary>
        private const int readBufferSize = 1000;
        #endregion

        #region constructor

        public ModuleProfilePacker()
        {
            // Starts with an empty list so CreatePackage works without an assignment; a later null
            // assignment is reported as a message.
            PackagingFiles = new List<IPackagePartFile>();
        }

        #endregion
        #region Properties
        public List<IPackagePartFile> PackagingFiles { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// 创建包
        /// </summary>
        /// <param name="packageName">包文件名</param>
        /// <returns></returns>
        public string CreatePackage(string packageName)
        {
            if (null == PackagingFiles)
            {
                return PackageOperator.PackagingFilesEmptyMessage;
            }

            if (string.IsNullOrWhiteSpace(packageName))
            {
                return PackageOperator.PackagingNameNullMessage;
            }

            // 判断文件是否存在并被正在使用
            if (ModuleProfileIOSystem.FileExists(packageName) &&
                ModuleProfileIOSystem.IsFileInUse(packageName))
            {
                // The in-use probe runs only for an existing file, because IsFileInUse also
                // reports true for a missing one.
                return string.Format(PackageOperator.PackagingInUseMessage, packageName);
            }
        
            //打开或创建压缩包
            using (Package package = Package.Open(packageName, FileMode.Create))
            {
                //添加文件到包里
                foreach (var file in PackagingFiles)
                {
                    // A failure returns from inside the using block, so the package is disposed
                    // with the parts written so far.
                    try 
                    { 
                        // The part URI and content type come from the part file; a URI already in
                        // the package or an invalid content type throws here and is caught below.
                        PackagePart packagePart = package.CreatePart(file.URI, file.ContentType);
                        //目标文件写入到包文件流中
                        using (FileStream fileStream = new FileStream(file.AbsolutePath, FileMode.Open, FileAccess.Read))
                        {
                            CopyStream(fileStream, packagePart.GetStream());
                        }
                    }
                    catch (System.Exception ex)
                    {
                        return string.Format(PackageOperator.PackagingFailedMessage, ex.Message);
                    }
                }

                //当最后一个文件写入时清空缓冲
                package.Flush();
            }
            // An empty string signals success to the caller.
            return string.Empty;
        }

        protected IModuleProfileFileSystem ModuleProfileIOSystem
        {
            get
            {
                return mspIOSystem ?? (mspIOSystem = new ModuleProfileFileSystem());
            }
            set
            {
                mspIOSystem = value;
            }
        }

        private void CopyStream(Stream source, Stream target)
        {
            // The buffer holds the whole source and is filled in slices of up to readBufferSize
            // bytes at successive offsets; a 2500-byte file reads as 1000, 1000 and 500, then a
            // zero-length read ends the loop.
            byte[] Buffer = new byte[source.Length];
            int length = 0;
            int pos = 0;
            int bytesToRead = (int)source.Length;
            int remainingBytes = (bytesToRead < readBufferSize) ? bytesToRead : readBufferSize;
            while ((length = source.Read(Buffer, pos, remainingBytes)) > 0)
            {
                target.Write(Buffer, pos, length);
                pos += length;
                bytesToRead -= length;
                remainingBytes = (bytesToRead < readBufferSize) ? bytesToRead : readBufferSize;
            }
        }

        #endregion
    }
}
