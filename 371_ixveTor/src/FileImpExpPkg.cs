/*
 * Keeps the IXMSConfiguration.xms file attached to an IEC 61131 library configuration whenever a
 * project is imported. After the zombie phase, PostZombieInitialize puts a FileSysPort into a
 * package-local service container and subscribes to the IXMSDevice import and save events. It also
 * advises solution events and keeps the cookie for Dispose. Each ProjectImported event runs
 * RegisterServices, which takes the first project's first configuration and gets its extended
 * element info from the port. It moves the listed files into a folder built from the project,
 * device and resource names, then lists the configuration file at that path.
 */
using System;
using System.Globalization;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Shell;
using ZalveLia.Acf.VsxBase.Shell;
using Microsoft.VisualStudio;
using ixmeRex.WorkBench;
using ixmeRex;
using ZalveLia.Acf.Core.Authoring;
using ixmeRex.IXMS;
using System.IO;
using ZalveLia.Acf.DataImport;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
namespace ixveTor
{
    /// <summary>
    /// Ce package doit s'exécuter sur le PC DVL et sur le PC TEST pendant l'importation des projetsi
    /// Ce package doit s'exécuter sur le PC DVL pendant l'exportation des projets
    /// </summary>

    // This attribute tells the registration utility (regpkg.exe) that this class needs
    // to be registered as package.

    [PackageRegistrationAttribute (UseManagedResourcesOnly = true)]

    // A Visual Studio component can be registered under different regitry roots; for instance
    // when you debug your package you want to register it in the experimental hive. This
    // attribute specifies the registry root to use if no one is provided to regpkg.exe with
    // the /root switch.

    [DefaultRegistryRoot("Software\\ZalveLia\\Acp\\1.5")]
    [ProvideLoadKey("Standard", "1.0", "Custom File Import Export", "ZalveLia", 1)]

    // In order be loaded inside Acf, a package must not only be pre-registered
    // but also named as an AutoLoad package in Acf's Third Party Package configuration
    [ProvideService(typeof(FileSysPort))]
    [ProvideAutoLoad("{F1536EF8-92EC-443C-9ED7-FDADF150DA82}")]
    [AcfPortAttribute(typeof(FileSysPort))]

    // To get loaded into VS, the package must implement the IVsPackage interface. In order to
    // ease the implementation of this interface VS provides a helper class, Package, that will
    // be derived from.
    [Guid(GuidList.guidCustomFileImportExportExamplePkgString)]
    public sealed class FileImpExpPkg : AcfPackage, IVsSolutionEvents3, IVsSolutionEvents2, IVsSolutionEvents
    {
         #region Variables
        // uint containing the Cookie for the event solution manager
        private uint _solutionEventCookies; 

        /// <summary>
        /// Solution service found in PostZombieInitialize and kept so Dispose can unadvise with the
        /// cookie above; it stays null if that method never ran, and Dispose then skips the
        /// unadvise.
        /// </summary>
        private IVsSolution _vsSolution;
        /// <summary>
        /// Container that owns the FileSysPort instance; null until PostZombieInitialize runs and
        /// null again after Dispose, which is why DisposeServices checks it first.
        /// </summary>
        private ServiceContainer _services = null;
        #endregion
        /// <summary>
        /// Default constructor of the package.
        /// Inside this method you can place any initialization code that does not require 
        /// any Visual Studio service because at this point the package object is created but 
        /// not sited yet inside Visual Studio environment. The place to do all the other 
        /// initialization is the Initialize method.
        /// </summary>
        public FileImpExpPkg()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering constructor for: {0}", this.ToString()));
        }

        /// <summary>
        /// Initialization of the package; this method is called right after the package is sited, so this is the place
        /// where you can put all the initialization code that rely on services provided by VisualStudio.
        /// </summary>
        protected override void Initialize()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering Initialize() of: {0}", this.ToString()));
            base.Initialize();

            // No need to start monitoring for SvrAction mode, that is always true
            StartVsShellPropertyChangesMonitoring();
        }

        //--------------------------------------------------------------------------------
        // Purpose: VS ENVIRONMENT initialization routine after being zombified.
        //          (0) No need to create local windows, ACF will do this.
        // Inputs:  none
        // Outputs: none.
        //--------------------------------------------------------------------------------
        protected override void PostZombieInitialize()
        {


            // Initialize services container
            _services = new ServiceContainer(this);

            // The port service is a non global service, it is instanced here so that 
            // callbacks are called within the worker thread.
            _services.AddService(typeof(FileSysPort), new FileSysPort(_services,""), true);

            // Event raised after download
            // The first step is to link to an event to streat the artefact
            IXMSDevice.ConfigurationSaved  += new IXMSDevice.ConfigurationSavedCallbackType(IXMSDevice_ConfigurationSaved);

            // The first step is to link to an event to synchronize artefacts
            IXMSDevice.ProjectImported += new IXMSDevice.ProjectImportedCallbackType(IXMSDevice_ProjectImported); 
    
    
            // The solution service is required: without it InvalidOperationException is thrown. On
            // success the cookie is stored for UnadviseSolutionEvents in Dispose. Every solution
            // callback below returns E_NOTIMPL, so the advise drives no behaviour.
            _vsSolution = GetService(typeof(SVsSolution)) as IVsSolution;
            if (_vsSolution != null)
                ErrorHandler.ThrowOnFailure(_vsSolution.AdviseSolutionEvents(this, out _solutionEventCookies));
            else
                throw new InvalidOperationException();
        }

        #region Actions
        /// <summary>
        /// Called once per imported resource; RegisterServices does all the file synchronisation,
        /// so this is the only path that updates the port's element info after an import.
        /// </summary>
        private void IXMSDevice_ProjectImported(IAcfResource rsx)
        {
            RegisterServices(rsx);
        }
        private void IXMSDevice_ConfigurationSaved(IAcfResource rsx)
        {
            // Do nothing yet
        }
        /// <summary>
        /// Returns the first segment of a relative path, or the first two when it starts with "..",
        /// so that a path leading out of the project folder still names a real folder; rooted paths
        /// give null. It splits on slash, backslash and apostrophe and drops empty pieces. Example:
        /// ..\Line1\Dev1\R1\x.xms gives ..\Line1, while Old/x.xms gives Old.
        /// </summary>
        private static string GetTopRelativeFolderName(string relativePath)
        {
            // Sanity check
            if (Path.IsPathRooted(relativePath))
            {
                return null;
            }
            else
            {
                string[] f = relativePath.Split(new char[] { '/', '\'', '\\' }, StringSplitOptions.RemoveEmptyEntries);
                if (f[0] == "..")
                {
                    return f[0] + @"\" + f[1];
                }
                else
                    return f[0];
            }
        }
        /// <summary>
        /// For each file listed on the element whose folder differs from pCfgParent, moves it there
        /// on disk, drops its old entry and may delete its old top folder. Files already in
        /// pCfgParent keep their entry. Paths are joined by plain concatenation, so prjAbsPath and
        /// pCfgParent are expected to end with a backslash.
        /// </summary>
        private void ImportProjectReferenceSynchronize(IAcfExtendedElementInfo elmtInfo,string pCfgParent,string prjAbsPath)
        {
            foreach (IAcfExtendedFileInfo fileInfo in elmtInfo.Files)
            {
                // Built in the same form as pCfgParent, with a trailing backslash, so a
                // case-sensitive string match decides whether a move is needed. A bare name such
                // as x.xms gives "\", which never matches a folder like ..\Line1\Dev1\R1\.
                string FileRelPathRel  = Path.GetDirectoryName(fileInfo.FileName) + @"\"; 
                string FileName        = Path.GetFileName(fileInfo.FileName);

                // The File has been exported with a file exchange path which is not relevant for 
                if (FileRelPathRel != pCfgParent) // Move the file
                {
                    String Source  = prjAbsPath + fileInfo.FileName;
                    // A listed file that is missing on disk is not moved, but its entry is still
                    // removed below.
                    if (File.Exists(Source))
                    {
                        // Move the file to have an up-to-date xms file at validation time
                        string Dest = prjAbsPath + pCfgParent + FileName;
                        // File.Move fails when the destination exists, so an older copy at the
                        // target is deleted first. The full-path check keeps Source from being
                        // deleted when both spellings resolve to the same file.
                        if (File.Exists(Dest) && !string.Equals(Path.GetFullPath(Source), Path.GetFullPath(Dest), StringComparison.OrdinalIgnoreCase))
                            File.Delete(Dest);
                        File.Move(prjAbsPath + fileInfo.FileName, prjAbsPath + pCfgParent + FileName);
                    }
                    // The entry goes whether or not a move happened; RegisterServices lists the
                    // file at its new path afterwards.
                    elmtInfo.RemoveFile(fileInfo.FileName);

                    // Then, if a folder with the old name exists on the top of the hierarchy, it is deleted.
                    // This folder is created at ICM and this file transferts mechanisme
                    string importedFileTopFolder = GetTopRelativeFolderName(fileInfo.FileName);
                    // Example: prjAbsPath C:\Work\P\, entry Old\x.xms, target ..\Line1\Dev1\R1\.
                    // Here C:\Work\P\Old is deleted with all its contents. For the entry
                    // ..\Line1\Tmp\x.xms the top folder resolves to C:\Work\Line1, which holds the
                    // target, so it is kept.
                    if (importedFileTopFolder != null)
                    {
                        string importedFilePath = Path.GetFullPath(prjAbsPath + importedFileTopFolder);
                        string targetPath = Path.GetFullPath(prjAbsPath + pCfgParent);
                        // Testing the prefix with a trailing backslash keeps a folder that
                        // contains the target, and stops a sibling such as Line10 from matching
                        // Line1.
                        if (Directory.Exists(importedFilePath) && !targetPath.StartsWith(importedFilePath.TrimEnd('\\') + @"\", StringComparison.OrdinalIgnoreCase))
                        {
                            Directory.Delete(importedFilePath, true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Works only on the first project of the solution, and only when its CAM project is an IEC
        /// 61131 library whose first configuration passes IsDevice_IXMSDevice; any other case
        /// returns without change. The port is reached through GetService, so nothing happens when
        /// it is unavailable.
        /// </summary>
        private void RegisterServices(IAcfResource rsx)
        {
            IAcfSolution _AcfSolution = GetService(typeof(IAcfSolution)) as IAcfSolution;
            string _resFsPath = WorkbenchFunctions.GetResourceFileSystemPath(rsx);

            // Have to be done programmaticaly as project can not be found at Initialization stage
            if (_AcfSolution.Projects.Count > 0)
            {
                // Should inderect the acf project from the below port
                IAcfProject _AcfProject = _AcfSolution.Projects[0];
                IAcfCamProject _camProject = _AcfProject.CamProject;

                if (_camProject is IAcf61131Library)
                {
                    // Should inderect the design file from the below port
                    IAcf61131Library LibDesign = _camProject as IAcf61131Library;
                    if (LibDesign != null)
                    {
                        if (LibDesign.Configurations.Count > 0)
                        {
                            IAcfConfiguration iecConf = LibDesign.Configurations[0];
                            if (WorkbenchFunctions.IsDevice_IXMSDevice(iecConf))
                            {
                                // One port per iec library
                                FileSysPort port = GetService(typeof(FileSysPort)) as FileSysPort;
                                if (port != null)
                                {
                                    // Project Name
                                    string prjName = _AcfProject.Name;

                                    // Str Configuration name
                                    string devName = WorkbenchFunctions.GetDeviceName(rsx);

                                    string rsxName = rsx.Name;
                                    String prjAbsPath = "";
                                    prjAbsPath = WorkbenchFunctions.GetProjectFileSystemPath(_AcfProject);

                                    // The port keeps one extended project info per CAM project.
                                    // The configuration has to be added to it before
                                    // GetExtendedElement can return its file list.
                                    IAcfExtendedProjectInfo _prjInfo = port.GetProjectInfo(_camProject);
                                    // Sets up the allowed element
                                    if (!_prjInfo.Contains(iecConf))
                                    {
                                        _prjInfo.AddExtendedElement(iecConf);
                                    }

                                    // The target folder is ..\<project>\<device>\<resource>\, one
                                    // level outside the project folder. For project Line1, device
                                    // Dev1 and resource R1 it is ..\Line1\Dev1\R1\, and the file
                                    // listed is ..\Line1\Dev1\R1\IXMSConfiguration.xms. Files
                                    // listed elsewhere are moved and unlisted first.
                                    IAcfExtendedElementInfo elmtInfo = _prjInfo.GetExtendedElement(iecConf);

                                    // XMS file relative path after app file copy
                                    String FilePath = "..\\" + prjName + "\\" + devName + "\\" + rsxName + "\\";

                                    // In case
                                    ImportProjectReferenceSynchronize(elmtInfo, FilePath, prjAbsPath);

                                    // Add the new XMS file
                                    elmtInfo.AddFile(FilePath + "IXMSConfiguration.xms", false);

                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region package members
        /// <summary>
        /// Disposes the container only on an explicit dispose, then calls the base, then unadvises
        /// with the stored cookie. ThrowOnFailure turns a failing HRESULT from the unadvise into an
        /// exception.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                DisposeServices();


            base.Dispose(disposing);

            _services = null;

            if (_vsSolution != null)
                ErrorHandler.ThrowOnFailure(_vsSolution.UnadviseSolutionEvents(_solutionEventCookies));
        }

        /// <summary>
        /// Returns early when the container was never created or has already been cleared.
        /// </summary>
        private void DisposeServices()
        {
            if (_services == null)
                return;
            _services.Dispose();
        }
        #endregion
        #region IVsSolutionEvents3 membs
        /// <summary>
        /// Each interface is implemented explicitly, so the shell reaches only the stub of the
        /// interface it queries. A handler added here is not seen through the IVsSolutionEvents2 or
        /// IVsSolutionEvents sections.
        /// </summary>
        int IVsSolutionEvents3.OnAfterCloseSolution(object pUnkReserved) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents3.OnAfterClosingChildren(IVsHierarchy pHierarchy) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents3.OnAfterLoadProject(IVsHierarchy pStubHierarchy, IVsHierarchy pRealHierarchy) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents3.OnAfterMergeSolution(object pUnkReserved) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents3.OnAfterOpenProject(IVsHierarchy pHierarchy, int fAdded) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents3.OnAfterOpenSolution(object pUnkReserved, int fNewSolution) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents3.OnAfterOpeningChildren(IVsHierarchy pHierarchy) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents3.OnBeforeCloseProject(IVsHierarchy pHierarchy, int fRemoved) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents3.OnBeforeCloseSolution(object pUnkReserved) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents3.OnBeforeClosingChildren(IVsHierarchy pHierarchy) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents3.OnBeforeOpeningChildren(IVsHierarchy pHierarchy) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents3.OnBeforeUnloadProject(IVsHierarchy pRealHierarchy, IVsHierarchy pStubHierarchy) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents3.OnQueryCloseProject(IVsHierarchy pHierarchy, int fRemoving, ref int pfCancel) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents3.OnQueryCloseSolution(object pUnkReserved, ref int pfCancel) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents3.OnQueryUnloadProject(IVsHierarchy pRealHierarchy, ref int pfCancel) { return VSConstants.E_NOTIMPL; }
        #endregion
        #region IVsSolutionEvents2 membs
        /// <summary>
        /// Same E_NOTIMPL stubs, reached through IVsSolutionEvents2.
        /// </summary>
        int IVsSolutionEvents2.OnAfterCloseSolution(object pUnkReserved) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents2.OnAfterLoadProject(IVsHierarchy pStubHierarchy, IVsHierarchy pRealHierarchy) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents2.OnAfterMergeSolution(object pUnkReserved) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents2.OnAfterOpenProject(IVsHierarchy pHierarchy, int fAdded) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents2.OnAfterOpenSolution(object pUnkReserved, int fNewSolution) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents2.OnBeforeCloseProject(IVsHierarchy pHierarchy, int fRemoved) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents2.OnBeforeCloseSolution(object pUnkReserved) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents2.OnBeforeUnloadProject(IVsHierarchy pRealHierarchy, IVsHierarchy pStubHierarchy) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents2.OnQueryCloseProject(IVsHierarchy pHierarchy, int fRemoving, ref int pfCancel) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents2.OnQueryCloseSolution(object pUnkReserved, ref int pfCancel) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents2.OnQueryUnloadProject(IVsHierarchy pRealHierarchy, ref int pfCancel) { return VSConstants.E_NOTIMPL; }
        #endregion
        #region IVsSolutionEvents membs
        /// <summary>
        /// Same E_NOTIMPL stubs, reached through IVsSolutionEvents.
        /// </summary>
        int IVsSolutionEvents.OnAfterCloseSolution(object pUnkReserved) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents.OnAfterLoadProject(IVsHierarchy pStubHierarchy, IVsHierarchy pRealHierarchy) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents.OnAfterOpenProject(IVsHierarchy pHierarchy, int fAdded) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents.OnAfterOpenSolution(object pUnkReserved, int fNewSolution) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents.OnBeforeCloseProject(IVsHierarchy pHierarchy, int fRemoved) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents.OnBeforeCloseSolution(object pUnkReserved) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents.OnBeforeUnloadProject(IVsHierarchy pRealHierarchy, IVsHierarchy pStubHierarchy) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents.OnQueryCloseProject(IVsHierarchy pHierarchy, int fRemoving, ref int pfCancel) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents.OnQueryCloseSolution(object pUnkReserved, ref int pfCancel) { return VSConstants.E_NOTIMPL; }
        int IVsSolutionEvents.OnQueryUnloadProject(IVsHierarchy pRealHierarchy, ref int pfCancel) { return VSConstants.E_NOTIMPL; }
        #endregion
    }
}
