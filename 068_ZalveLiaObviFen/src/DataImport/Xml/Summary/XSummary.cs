/*
 * Unpacks an archive, reads its Summary.xml and returns a folder or file path to import from.
 * UnzipAndUpdateToXml drives the flow: UnzipToTempFolder extracts into a random temp folder,
 * asking for a password when the first entry is encrypted. The summary root is then wrapped in an
 * XSummary, whose Version decides the branch. A non-binary summary returns the folder unchanged. A
 * binary one names a file under files/file that must resolve inside that folder and exist; it is
 * then converted, and the temp folder is deleted.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.DotNet.Util;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Core.DistributedComponents;
using ZalveLia.ObviFen.Dialogs;
using ZalveLia.Workbench.Wpf.Controls;

namespace ZalveLia.ObviFen.DataImport.Xml.Summary
{
    public class XSummary : XmlBase
    {
        #region Constants

        public const string SummaryName = "Summary.xml";
        public const int VERSION_BINARY = 0;
        /// <summary>
        /// New instances write this value; any other Version than 0 makes UnzipAndUpdateToXml
        /// return the unzipped folder unchanged.
        /// </summary>
        public const int VERSION_CURRENT = 1;
        #endregion

        #region Fields
        /// <summary>
        /// The _roots
        /// </summary>
        private XmlCollection<XRootElement> _roots;
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="XSummary"/> class.
        /// </summary>
        public XSummary()
        {
            // This writes to a freshly created Summary element, so assigning Element afterwards
            // discards it and the assigned root's own Version is read.
            Version = VERSION_CURRENT;
        }
        #endregion
        #region XmlBase Members
        /// <summary>
        /// Gets the name of the element.
        /// </summary>
        /// <value>The name of the element.</value>
        public override string ElementName
        {
            get { return "Summary"; }
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>The version.</value>
        public int Version
        {
            // A missing, blank or unparseable Version yields VERSION_BINARY, so a summary without
            // the attribute is treated as binary.
            get { return this.ReadAttribute(() => Version, VERSION_BINARY); }
            set { this.WriteAttribute(() => Version, value); }
        }
        /// <summary>
        /// Gets or sets the project file.
        /// </summary>
        /// <value>The project file.</value>
        public string ProjectFile
        {
            get { return this.ReadAttribute(() => ProjectFile, string.Empty); }
            set { this.WriteAttribute(() => ProjectFile, value); }
        }
        /// <summary>
        /// Gets a value indicating whether this instance is version binary.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is version binary; otherwise, <c>false</c>.
        /// </value>
        public bool IsVersionBinary
        {
            get { return Version == VERSION_BINARY; }
        }
        /// <summary>
        /// Gets the roots.
        /// </summary>
        /// <value>The roots.</value>
        public XmlCollection<XRootElement> Roots
        {
            get
            {
                // Created once and cached, so the collection stays bound to whichever Element
                // existed at first access.
                if (_roots == null)
                {
                    _roots = new XmlCollection<XRootElement>(Element);
                }

                return _roots;
            }
        }
        /// <summary>
        /// Gets the binary file.
        /// </summary>
        /// <value>The binary file.</value>
        public string BinaryFile
        {
            get
            {
                XElement files = Element.Element("files");
                if (files != null)
                {
                    XElement file = files.Element("file");
                    if (file != null)
                    {
                        return file.Value;
                    }
                }
                return string.Empty;
            }
        }

        #endregion

        #region Internal static method
        /// <summary>
        /// Unzips the and update to XML.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        public static string UnzipAndUpdateToXml(string filePath)
        {
            string tempPath = UnzipToTempFolder(filePath);
            // Null means extraction failed and the error was already shown or reported.
            if (tempPath == null)
            {
                return null;
            }

            string summaryFile = Path.Combine(tempPath, SummaryName);
            if (!File.Exists(summaryFile))
            {
                throw new FileNotFoundException(ZalveLia.ObviFen.Globalization.ImportExport.ErrorBadzipFile);
            }

            XDocument doc = XDocument.Load(summaryFile);
            // Assigning a root not named Summary throws ArgumentOutOfRangeException from the
            // Element setter.
            XSummary summaryOld = new XSummary { Element = doc.Root };
            if (!summaryOld.IsVersionBinary)
            {
                // The caller receives the temp folder itself; it is not deleted on this path.
                return tempPath;
            }

            string binFile = summaryOld.BinaryFile;
            if (string.IsNullOrWhiteSpace(binFile))
            {
                return null;
            }
            // One trailing separator is forced so a sibling folder sharing the name prefix fails
            // the test; e.g. base "C:\T\abc\" rejects "C:\T\abc2\x.bin".
            string basePath = Path.GetFullPath(tempPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // GetFullPath resolves ".." segments, and a rooted name replaces tempPath in Combine,
            // so both end up checked against basePath.
            binFile = Path.GetFullPath(Path.Combine(tempPath, binFile));
            if (!binFile.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            if (!File.Exists(binFile))
            {
                return null;
            }

            // The temp folder is removed only after conversion returns.
            string destinationPath = BinaryToXmlConverter.UpdateBinaryToXml(binFile);
            //then remove old temp folder
            Directory.Delete(tempPath, true);
            return destinationPath;

        }
        /// <summary>
        /// Unzips to temporary folder.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        [SuppressMessage("Microsoft.Design", "CA1031")]
        private static string UnzipToTempFolder(string filePath)
        {
            // Any exception during extraction is caught below and turns into a null result.
            try
            {
                // We create a temporary folder where we can unzip all the files
                string tempPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName().Replace(".", "_"));
                // Dots are replaced so the folder name has no extension; e.g. "ab3x.k2q" becomes
                // "ab3x_k2q".
                using (Isa5Compression unzip = new Isa5Compression(tempPath))
                {
                    // Only the first entry's Encrypted flag decides whether to prompt; an empty
                    // archive makes First throw, which the general handler catches.
                    SevenZip.ArchiveFileInfo information = Isa5Compression.GetArchiveFileInfos(filePath).First();
                    if (information.Encrypted)
                    {
                        Isa5PasswordDialog dialog = new Isa5PasswordDialog();
                        dialog.Settings.Mode = PasswordModes.CheckPassword;
                        bool? dialogResult = dialog.ShowDialog();
                        // If the dialog is cancelled or not Ok, decompression still runs without a
                        // password.
                        if (dialogResult == true && dialog.Settings.Result == PasswordResult.Ok)
                        {
                            unzip.ZipPassword = dialog.Settings.Password;
                            unzip.SetZipPassword = true;
                        }
                    }
                    unzip.DecompressZip(filePath);

                    return tempPath;
                }
            }
            catch (InvalidDataException)
            {
                string message = string.Format(ObviFen.Globalization.ImportExport.InvalidFileFormat, filePath);
                // The message names the archive path in place of the format placeholder.
                MessageBox.Show(message, ObviFen.Globalization.ImportExport.OutputWindowPaneName, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            catch (Exception ex)
            {
                // Without a UI shell service the exception is dropped silently.
                IAcfUIShell shell = AcfShell.Shell.GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (shell != null)
                {
                    shell.ReportError("ImportedData ReadEnvelopesFromZip", ex);
                }
            }

            // Reached only after one of the handlers above has run.
            return null;
        }
        #endregion

    }

}
