/*
 * Writes a model node to a .iuux file as a package. SaveToMemStream puts the node into a fresh
 * unshared in-memory package through NodeStore and copies the package bytes to the given stream.
 * Export does that into a memory stream first and only then copies the bytes to the file. Failures
 * are returned as a Result instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;

using LORLEVEX.Model.Core.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core.Iuxml
{
    public class IuuxExport : Model.Core.IFileExport
    {
        /// <summary>
        /// Standard file extension for Iuxml files
        /// </summary>
        public const string NativeFileExtension = ".iuux";

        #region IFileExport Members

        /// <summary>
        /// A file-dialog style pattern, unlike NativeFileExtension, which is the bare extension.
        /// </summary>
        public string FileExtension
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return "*.iuux"; }
        }

        public string FileExtensionDescription
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return Resources.AllNativeFiles; }
        }

        /// <summary>
        /// Offers node export for any module, including null, because the argument is not read.
        /// </summary>
        public FileCompatibility CanExport(IModule module)
        {
            return FileCompatibility.Node;
        }

        /// <summary>
        /// The file is opened only after serialization has succeeded, so a failed save leaves any
        /// existing file untouched; FileMode.Create truncates the file once it is reached.
        /// </summary>
        public Result Export(IModule module, FileCompatibility exportType, string filePath)
        {
            try
            {
                using (Stream stream = new ChunkedMemoryStream())
                {
                    Result saveResult = SaveToMemStream(stream, module.Node, Path.GetFileName(filePath));

                    if (!saveResult.IsSuccess())
                    {
                        return saveResult;
                    }

                    // SaveToMemStream leaves the stream at its end, so it is rewound here to copy
                    // the whole package.
                    stream.Position = 0;

                    using (Stream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                    {
                        stream.CopyTo(fileStream);
                    }

                    return Result.GetSuccessResult();
                }
            }
            catch (Exception e)
            {
                return e.GetAsResult();
            }
        }

        /// <summary>
        /// exports to specific stream
        /// </summary>
        public Result SaveToMemStream(Stream stream, INode node, string fileName)
        {
            try
            {
                // An unshared package lives only in memory and is not registered by path, so
                // nothing here touches a shared open package.
                var packageManager = PackageManager2.CreateUnsharedPackage();
                var nodeStore = new NodeStore(packageManager);

                nodeStore.SetData(node, fileName);

                // Save copies the complete package archive to the caller's stream and leaves that
                // stream positioned after the written bytes.
                packageManager.Save(stream);

                return Result.GetSuccessResult();
            }
            catch (Exception e)
            {
                return e.GetAsResult();
            }
        }

        #endregion IFileExport Members
    }
}
