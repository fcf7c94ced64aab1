/*
 * Visual Studio package whose attributes register the Isa5 document manager, four ProvideService
 * entries and the Isa5 tree node types, each bound to Isa5LibraryStandard. On Initialize it first
 * asks the shell to load the package identified by Isa5Vsct.GuidISa5Pkg, then runs the base
 * initialization, then fills a ServiceContainer of its own. The container holds the document
 * manager, the notification and import dialog services, and a cleaner built by a callback that
 * reads the current IAcfSolution when the service is requested. Dispose releases that container
 * before base disposal.
 */
using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using ZalveLia.Acf.ProjectType;
using ZalveLia.Acf.ProjectType.Authoring;
using ZalveLia.Acf.VsxBase.Shell;
using ZalveLia.ObviFen.Nodes;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace ZalveLia.ObviFen.Vsx.Standard
{
    [PackageRegistration(UseManagedResourcesOnly = true)]

    // This is the description of the package, visible in About dialog of VS
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]

    // Default key name under which information concerning VS extension should be registered
    [DefaultRegistryRoot(@"Software\ZalveLia\Acp\1.5")]

    [ProvideLoadKey("Standard", "1.0", "ObviFenVsxPackageStandard", "ZalveLia", 1)]

    [ProvideService(typeof(Isa5DocumentManagerStandard))]
    [ProvideService(typeof(IIsa5Cleaner))]
    [ProvideService(typeof(ZalveLia.Workbench.Aam.Core.Authoring.IWbImportExportNotificationService))]
    [ProvideService(typeof(ZalveLia.ObviFen.Core.Authoring.IISa5ImportDialogService))]
    [Guid(GuidList.guidZalveLia_ObviFen_Vsx_PackagePkgString)]
    [AcfDocumentManager(typeof(Isa5DocumentManagerStandard), 0)]
    [AcfTreeNodeType(typeof(ProgramsNodeType), AcfCamProjectType = typeof(Isa5LibraryStandard))]
    [AcfTreeNodeType(typeof(ProjectNodeType), AcfCamProjectType = typeof(Isa5LibraryStandard))]
    [AcfTreeNodeType(typeof(ConfigNodeType), AcfCamProjectType = typeof(Isa5LibraryStandard))]
    [AcfTreeNodeType(typeof(ResourceNodeType), AcfCamProjectType = typeof(Isa5LibraryStandard))]
    [AcfTreeNodeType(typeof(ResLibNodeType), AcfCamProjectType = typeof(Isa5LibraryStandard))]
    [AcfTreeNodeType(typeof(DependenciesNodeType), AcfCamProjectType = typeof(Isa5LibraryStandard))]
    [AcfTreeNodeType(typeof(DependencyNodeType), AcfCamProjectType = typeof(Isa5LibraryStandard))]
    [AcfTreeNodeType(typeof(InterruptsNodeType), AcfCamProjectType = typeof(Isa5LibraryStandard))]
    [AcfTreeNodeType(typeof(ProgramNodeType), AcfCamProjectType = typeof(Isa5LibraryStandard))]
    [AcfTreeNodeType(typeof(FunctionsNodeType), AcfCamProjectType = typeof(Isa5LibraryStandard))]
    [AcfTreeNodeType(typeof(FunctionNodeType), AcfCamProjectType = typeof(Isa5LibraryStandard))]
    [AcfTreeNodeType(typeof(FunctionBlocksNodeType), AcfCamProjectType = typeof(Isa5LibraryStandard))]
    [AcfTreeNodeType(typeof(FunctionBlockNodeType), AcfCamProjectType = typeof(Isa5LibraryStandard))]
    [AcfTreeNodeType(typeof(DataTypeNodeType), AcfCamProjectType = typeof(Isa5LibraryStandard))]
    [AcfTreeNodeType(typeof(VariableGroupsNodeType), AcfCamProjectType = typeof(Isa5LibraryStandard))]
    [AcfTreeNodeType(typeof(VariableGroupNodeType), AcfCamProjectType = typeof(Isa5LibraryStandard))]
    public sealed class ObviFenVsxPackageStandard : AcfPackage
    {
        // Created in RegisterServices and disposed in Dispose; its parent is the package, so
        // requests it cannot answer are passed to the package's own GetService.
        private ServiceContainer _services;

        protected override void Initialize()
        {
            // Copied into a local because LoadPackage takes the GUID by ref.
            var packageGuid = Isa5Vsct.GuidISa5Pkg;

            var shell = GetService(typeof(IVsShell)) as IVsShell;

            // If IVsShell is not available, the load is skipped and initialization continues.
            if (shell != null)
            {
            IVsPackage package;
            shell.LoadPackage(ref packageGuid, out package);
            }
            // Runs before RegisterServices, so the services are added only after the base package
            // setup has finished.
            base.Initialize();
            RegisterServices();
        }

        private void RegisterServices()
        {

            _services = new ServiceContainer(this);
            // The manager gets the container itself as its provider, so it can resolve the other
            // services added here; the final true asks the container to promote each service to
            // its parent's container as well.
            _services.AddService(typeof(Isa5DocumentManagerStandard), new Isa5DocumentManagerStandard(_services), true);
            // The model's own services: the cleaner of the build's Clean step (on the open
            // solution), the import/export notifications and the import dialog.
            _services.AddService(typeof(IIsa5Cleaner),
                (container, type) => new Isa5Cleaner { Solution = GetService(typeof(ZalveLia.Acf.Core.Authoring.IAcfSolution)) as ZalveLia.Acf.Core.Authoring.IAcfSolution }, true);
            // Unlike the cleaner, this service and the import dialog service are built as soon as
            // RegisterServices runs.
            _services.AddService(typeof(ZalveLia.Workbench.Aam.Core.Authoring.IWbImportExportNotificationService),
                new ZalveLia.ObviFen.Core.DistributedComponents.Isa5ImportExportNotificationService(), true);
            _services.AddService(typeof(ZalveLia.ObviFen.Core.Authoring.IISa5ImportDialogService),
                new ZalveLia.ObviFen.Workbench.ImportExport.Isa5ImportDialogService(), true);
        }

        // The container is disposed only when disposing is true, but the field is cleared on both
        // paths before the base class disposes.
        protected override void Dispose(bool disposing)
        {
            // global services
            if (disposing && _services != null)
            {
                _services.Dispose();
            }
            _services = null;

            base.Dispose(disposing);
        }

    }
}
