/*
 * Moves model elements into and out of zip archives. Export serializes the element's project port
 * into a fresh temporary folder, adds a Summary.xml with the project file name and the element's
 * full name, and compresses the folder to the target zip, with an optional password. It then
 * deletes the folder. Import hands the zip to an import dialog when that service exists and the
 * upload-dialog feature allows it. Otherwise it unpacks the zip, reads Summary.xml to find the
 * project file and the first recorded root, and deserializes into the port that matches that
 * root's kind. The stored port factory only builds channels and import sessions for callers.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using ZalveLia.Acf;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Core.Rights;
using ZalveLia.ObviFen.DataImport;
using ZalveLia.ObviFen.DataImport.Xml;
using ZalveLia.ObviFen.DataImport.Xml.Summary;
using ZalveLia.ObviFen.DataImport.Xml.Model;
using ZalveLia.ObviFen.Globalization;
using System.Xml.Linq;

namespace ZalveLia.ObviFen.Core.DistributedComponents
{
    public class Isa5DistributedWrappersHost : 
        AcfElement
    {
        private readonly IAcfPortFactory _portFactory;

        public Isa5DistributedWrappersHost(IAcfPortFactory portFactory)
        {
            _portFactory = portFactory;
        }

        public IAcfDistributionChannel CreateChannel(Stream stream, Guid productionLayout)
        {
            return _portFactory.CreateDistributionChannel(stream, productionLayout);
        }

        public IAcfImportSession CreateImportSession(IAcfEnvelope envelope)
        {
            return _portFactory.CreateImportSession(envelope);
        }

        public bool ExportElement(IAcfSymbolicElement element, string zipPath, string password)
        {
            // The dot in the random name becomes an underscore, so a name like ab3d.x9k becomes
            // the folder name ab3d_x9k under the system temp path.
            var destinationPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName().Replace(".", "_"));

            using (var compression = new Isa5Compression(destinationPath))
            {
                // A null or empty password leaves the archive unprotected.
                if (!string.IsNullOrEmpty(password))
                {
                    compression.SetZipPassword = true;
                    compression.ZipPassword = password;
                }

                // Serialization must finish before CompressZip, because the archive is built from
                // whatever the temporary folder holds at that point.
                Serialize(element, destinationPath);

                compression.CompressZip(zipPath);
            }

            // Remove temporary file
            if (Directory.Exists(destinationPath))
            {
                // The recursive delete removes the serialized files and Summary.xml once the zip
                // has been written.
                Directory.Delete(destinationPath, true);
            }

            // Reaching this line means success; failures surface as exceptions rather than as
            // false.
            return true;
        }

        void  Serialize(IAcfSymbolicElement element, string tempPath)
        {
            // Serialization always runs on the root's port. The exported element is named through
            // the arguments' root elements.
            IAcfCorePort projectPort = (IAcfCorePort)element.Root;
            IAcfCorePort port = (IAcfCorePort)element;

            if (port == null)
            {
                throw new InvalidDataException("Could not provide a host");
            }

            // Recursive with annexes, so child elements and their annexed data are written under
            // tempPath.
            var args = new AcfCorePortArguments
            {
                FilePath = tempPath,
                Recursive = true,
                IsIncludingAnnex = true
            };

            // We make an exception for Iec61131Library because we should export the libraries
            // that uses it the solution is to set RootElements and not Predecessor
            if (!(element is ZalveLia.ObviFen.Control.Iec61131.IIsa5Library))
            {
                args.RootElements.Add(element);
            }
         
            projectPort.Serialize(args);

            // Create Summary file
            // -------------------------------------------        
            var xsummary = new XSummary()
            {
                 ProjectFile = projectPort.FileDefaultName + projectPort.FileDefaultExtension
            }; 

            // Summary.xml holds one root entry, the exported element's full name. Import reads it
            // back as the first root to choose where the data is deserialized.
            XDocument document = new XDocument(xsummary.Element); 
            var root = new XRootElement();
            root.FullName = element.FullName;
            xsummary.Roots.Add(root);          
            document.Save(Path.Combine(tempPath, "Summary.xml"));           
        }

        public bool Import(Isa5Resource resource, string zipPath)
        {
            // When the dialog service exists and the upload-dialog feature grants read-only
            // access, the dialog performs the whole import and its result is returned. Otherwise
            // import continues below without the dialog.
            var dialogService =
                resource.GetService(typeof(IISa5ImportDialogService)) as IISa5ImportDialogService;

            if (dialogService != null)
            {
                var featureMatrix =
                    resource.GetService(typeof(SAcfFeatureMatrix)) as IAcfFeatureMatrix;

                if (featureMatrix == null)
                {
                    throw new InvalidOperationException("Can't obtain FeatureMatrixService");
                }

                var globalFeatureMatrix =
                    featureMatrix.GetGlobalFeatureMatrix();

                var permission =
                    globalFeatureMatrix.New(
                        globalFeatureMatrix.New(
                            Isa5VsxFeatureDefinition.GuidIsa5VsxPkg,
                            Isa5VsxFeatureDefinition.FeatureUploadDialog),
                        AcfFeaturePermissionAccess.ReadOnly);

                if (permission != null && permission.IsAllowed())
                {
                    return dialogService.ShowImportDialog(resource, zipPath);
                }
            }

            try
            {
                // A zip path that does not exist skips the import entirely, and the method still
                // returns true.
                if (File.Exists(zipPath))
                {
                    // Unzip and get new Path
                    string summaryPath = XSummary.UnzipAndUpdateToXml(zipPath);

                    string xmlSummaryPath = Path.Combine(summaryPath, "Summary.xml");
                    XDocument doc = XDocument.Load(xmlSummaryPath);
                    XSummary xsummary = new XSummary() { Element = doc.Root };

                    // Load the project file
                    // -------------------------------------------   
                    string xmlProjectPath = Path.Combine(summaryPath, xsummary.ProjectFile);
                    doc = XDocument.Load(xmlProjectPath);
                    XProject xproject = new XProject() { Element = doc.Root };

                    var xprojectFile = new XProjectFile(xmlProjectPath);

                    // Load the first element
                    // ------------------------------------------- 
                    var root = xsummary.Roots.First();
                    // Only the first root in the summary is imported. First throws
                    // InvalidOperationException when the summary lists no roots, and that
                    // exception propagates to the caller.
                    var xElement = xprojectFile.FindXElement(root.FullName);

                    IAcfCorePort port = null;

                    // The kind of the located file picks the target port: a project file maps to
                    // the resource's root, a configuration file to its parent and a resource file
                    // to the resource itself. Any other kind leaves port null and ends in the
                    // invalid-format exception.
                    if (xElement is XProjectFile)
                    {
                        port = resource.Root as IAcfCorePort;
                    }
                    else if (xElement is XConfigurationFile)
                    {
                        port = resource.Parent as IAcfCorePort;
                    }
                    else if (xElement is XResourceFile)
                    {
                        port = resource;
                    }

                    if (port != null)
                    {
                        // Passes both the element's own file and the extracted project file,
                        // recursive with annexes as in export.
                        AcfCorePortArguments args = new AcfCorePortArguments() {
                            FilePath = xElement.FilePath,
                            ProjectFilePath = xprojectFile.FilePath,
                            Recursive = true,
                            IsIncludingAnnex = true,
                            PreserveIdentity = true,
                        };

                        port.Deserialize(args);
                    }
                    else
                    {
                        throw new InvalidOperationException(
                            string.Format(ImportExport.InvalidFileFormat, zipPath));
                    }
                }
            }
            catch (FileNotFoundException exc)
            {
                // A FileNotFoundException is shown in a plain message box. The application,
                // out-of-memory and argument-null failures below go to the UI shell's fatal-error
                // report when that service exists. Each of these returns false; other exceptions
                // propagate.
                MessageBox.Show(exc.Message, string.Empty, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            catch (ApplicationException exc)
            {
                var uiShell = resource.GetService(typeof (SAcfUIShell)) as IAcfUIShell;

                if (uiShell != null)
                {
                    uiShell.ReportFatalError("Import Error", exc, this.GetType(), string.Empty);
                }

                return false;
            }
            catch (OutOfMemoryException exc)
            {
                var uiShell = resource.GetService(typeof(SAcfUIShell)) as IAcfUIShell;

                if (uiShell != null)
                {
                    uiShell.ReportFatalError("Import Error", exc, this.GetType(), string.Empty);
                }

                return false;
            }
            catch (ArgumentNullException exc)
            {
                var uiShell = resource.GetService(typeof (SAcfUIShell)) as IAcfUIShell;

                if (uiShell != null)
                {
                    uiShell.ReportFatalError("Import Error", exc, this.GetType(), string.Empty);
                }

                return false;
            }

            return true;
        }
    }
}
