// The custom file port's job as the shell runs it: the package is sited in the shell, which finds
// its port by the package's port attribute. The module configuration file is carried with its
// configuration; the configuration is exported through the port into an exchange file, and the
// file imported from it into the configuration of a second project, which is then saved.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.VisualStudio.Shell.Interop;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.DataImport;
using OleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace AddinHostExample
{
    public static partial class Program
    {
        private const string ModuleFile = "IXMSConfiguration.xms";

        public static bool Port(Shell shell, Model model, string exportFile)
        {
            var package = new ixveTor.FileImpExpPkg();
            ((IVsPackage)package).SetSite((OleServiceProvider)shell.Dte);
            Type portType = typeof(ixveTor.FileImpExpPkg).GetCustomAttributes(typeof(AcfPortAttribute), false).Cast<AcfPortAttribute>().First().ServiceType;
            var port = (AcfFileSystemPort)((IServiceProvider)package).GetService(portType);
            Console.WriteLine("Port " + port.GetType().FullName + " of package " + package.GetType().Name);

            IAcfProject source = model.Projects[0], destination = model.Projects[1];
            IAcfConfiguration sourceConfiguration = Configurations(source)[0], destinationConfiguration = Configurations(destination)[0];
            byte[] content = File.ReadAllBytes(ModuleConfigurationFile(model));
            IAcfExtendedProjectInfo sourceInfo = port.GetProjectInfo(source.CamProject);
            IAcfExtendedElementInfo carried = sourceInfo.Contains(sourceConfiguration) ? sourceInfo.GetExtendedElement(sourceConfiguration) : sourceInfo.AddExtendedElement(sourceConfiguration);
            carried.AddFile(ModuleFile, content);

            using (var export = new AcfSimpleExportSession(sourceConfiguration))
            {
                port.ExportAnnexedData(export, sourceConfiguration, sourceConfiguration);
                ((AcfSimpleEnvelope)export.Envelope).GetAnnexe().Save(exportFile);
            }
            Console.WriteLine("Exported " + source.Name + "/" + sourceConfiguration.Name + " to " + exportFile + " (" + new FileInfo(exportFile).Length + " bytes)");

            using (var import = new AcfSimpleImportSession(destinationConfiguration))
            {
                ((AcfSimpleEnvelope)import.Envelope).SetAnnexe(XElement.Load(exportFile));
                port.ImportAnnexedData(import, destination, destination.CamProject, destinationConfiguration, false);
            }
            IAcfExtendedProjectInfo destinationInfo = port.GetProjectInfo(destination.CamProject);
            destinationInfo.Save();
            IAcfExtendedElementInfo imported = destinationInfo.GetExtendedElement(destinationConfiguration);
            string importedFile = imported == null ? null : imported.GetFullPath(ModuleFile);
            bool same = importedFile != null && File.Exists(importedFile) && File.ReadAllBytes(importedFile).SequenceEqual(content);
            Console.WriteLine("Imported into " + destination.Name + "/" + destinationConfiguration.Name + ": " +
                (importedFile ?? "nothing") + (same ? ", same " + content.Length + " bytes as exported" : ", differs"));
            return same;
        }

        private static IAcfConfiguration[] Configurations(IAcfProject project)
        {
            return ((IAcfConfigurationCollectionProvider)project.CamProject).Configurations.ToArray();
        }

        /// <summary>The module configuration the iXMS add-in saved, or an empty one.</summary>
        private static string ModuleConfigurationFile(Model model)
        {
            string file = Path.Combine(((IAcfFileSystemBound)model.Resources[0]).GetFileSystemPath(AcfFileSystemBindingKind.Build).FullName, ModuleFile);
            if (!File.Exists(file))
                File.WriteAllText(file, "<IXMSConfig />");
            return file;
        }
    }
}
