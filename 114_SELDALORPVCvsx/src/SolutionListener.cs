using System;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.CodeAnalysis;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Diagnostics.Contracts;
using ZalveLia.Acf.Core.Authoring;
using SELDALOR.PVC.vsx.Nodes;
using ZalveLia.Acf;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;
using OLE = Microsoft.VisualStudio.OLE.Interop;
using SELDALOR.PVC.Globalization;
using SELDALOR.Framework.Types;

namespace SELDALOR.PVC.vsx
{
    /// <summary>
    /// Summary description for SolutionListener.
    /// </summary>
    /// 
    [CLSCompliant(false)]
    public sealed class SolutionListener : IVsSolutionEvents3, IVsSolutionEvents4, IDisposable
    {
        #region - Variables -

        // Local copy of the package
        private readonly PvcVsxPackage package;

        /// <summary>
        /// One lock object for every listener instance, so Dispose calls from any instance never
        /// unadvise at the same time.
        /// </summary>
        static volatile object mutex = new object();

        // Cookie for registering the IVsSolutionEvents object; I need this cookie to unadvise those events
        private UInt32 eventsCookie;

        /// <summary>
        /// Filled on first read of AcfSolution and kept afterwards; a null result is not cached, so
        /// the lookup repeats until the service is found.
        /// </summary>
        ZalveLia.Acf.Core.Authoring.IAcfSolution solution = null;

        #endregion

        #region - Parameters -

        /// <summary>Returns the eventsCookie object.</summary>
        /// <value><para>Allow the class to obtain a read-only reference to the 
        /// eventsCookie object.</para></value>
        private UInt32 EventsCookie { get { return eventsCookie; } }

        /// <summary>Returns the solution object.</summary>
        /// <value><para>Allow the class to obtain a reference to the solution Interface 
        /// that keeps track of projects required to create and open new projects and folders.
        /// </para></value>
        private IVsSolution Solution { get; set; }

        /// <summary>Returns the ServiceProvider object.</summary>
        private System.IServiceProvider ServiceProvider { get; set; }

       

        #endregion

        #region - Constructor/Destructor -

        /// <summary>
        /// Default constructor of the class.
        /// </summary>
        /// <param name="pkg">PvcVsxPackage</param>
        /// <param name="applicationObject">EnvDTE80.DTE2</param>
        public SolutionListener(PvcVsxPackage pkg, EnvDTE80.DTE2 applicationObject)
        {
            package = pkg;
            // The DTE object is wrapped as an OLE service provider so shell services can be
            // requested without the package's own provider.
            ServiceProvider = new ServiceProvider((OLE.IServiceProvider)applicationObject);

            // Without the solution service no events can be advised, so construction fails at once
            // instead of yielding a listener that never fires.
            this.Solution = ServiceProvider.GetService(typeof(SVsSolution)) as IVsSolution;
            if (Solution == null)
            {
                throw new InvalidOperationException();
            }
        }
        #endregion
         
        #region - Local functions -

        /// <summary>
        /// Called after the solution is completely opened.
        /// Opens the PVc project and refreshes the cross reference window.
        /// </summary>
        /// <param name="pUnkReserved">Reserved, value to be ignored.</param>
        /// <param name="fNewSolution">Indicates whether a new solution is being opened or an old solution is being reloaded.</param>
        /// <returns>S_OK.</returns>
        public int OnAfterOpenSolution(object pUnkReserved, int fNewSolution)
        {
            // The project is found by this exact display name, case-sensitive; a panel project
            // with any other name is ignored and nothing is opened.
            ZalveLia.Acf.Core.Authoring.IAcfProject project = GetPVcCamProject("PVc Project");
            if (project == null)
                return Microsoft.VisualStudio.VSConstants.S_OK;

            // Only a project whose CAM project is a PvcLibrary is handled; any other kind returns
            // S_OK so the shell keeps going.
            PvcLibrary pvc = project.CamProject as PvcLibrary;
            if (pvc == null)
                return Microsoft.VisualStudio.VSConstants.S_OK;

            // The library may exist before its tree node is built; with no node there is nothing
            // to open, so the method returns quietly.
            PvcNode node = pvc.PvcNode;
            if (node == null)
                return Microsoft.VisualStudio.VSConstants.S_OK;

            // The project is opened first so that the cross-reference refresh that follows sees
            // its contents.
            node.OpenProject();
            this.package.RefreshCrossReferenceWindow();

            // S_OK is always returned, even when no panel project was found, so that solution
            // loading is never reported as failed.
            return Microsoft.VisualStudio.VSConstants.S_OK;
        }

        /// <summary>
        /// Called after the solution is completely closed.
        /// </summary>
        /// <param name="reserved">Reserved, value to be ignored.</param>
        /// <returns>S_OK</returns>
        public int OnAfterCloseSolution(Object reserved)
        {
            // Nothing is held per solution, so closing needs no cleanup here.
            return Microsoft.VisualStudio.VSConstants.S_OK;
        }

        /// <summary>
        /// Called after a project hierarchy closed
        /// </summary>
        /// <param name="hierarchy">
        /// The hierarchy of the project that is closing.
        /// </param>
        /// <returns>E_NOTIMPL</returns>
        public int OnAfterClosingChildren(IVsHierarchy hierarchy)
        {
            // E_NOTIMPL tells the shell this notification is not handled; it does not stop the
            // operation.
            return Microsoft.VisualStudio.VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// Called after a project is loaded.
        /// </summary>
        /// <param name="stubHierarchy">
        /// The placeholder hierarchy of the project.
        /// </param>
        /// <param name="realHierarchy">
        /// The hierarchy of the project that is being loaded.
        /// </param>
        /// <returns>E_NOTIMPL</returns>
        public int OnAfterLoadProject(IVsHierarchy stubHierarchy, IVsHierarchy realHierarchy)
        {
            return Microsoft.VisualStudio.VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// Called after a solution has been merged into the currently open solution.
        /// </summary>
        /// <param name="pUnkReserved">Reserved, value to be ignored.</param>
        /// <returns>E_NOTIMPL</returns>
        public int OnAfterMergeSolution(Object pUnkReserved)
        {
            return Microsoft.VisualStudio.VSConstants.E_NOTIMPL;
        }


        /// <summary>
        /// Gets the PVC CAM project.
        /// </summary>
        /// <param name="projectName">Name of the project.</param>
        /// <returns>IAcfProject object</returns>
        private IAcfProject GetPVcCamProject(string projectName)
        {
            // A null or empty name can match no project, so the solution is not searched.
            if (string.IsNullOrEmpty(projectName))
                return null;

            // the Project must have been opened
            IAcfProject project = this.GetAcfProject(projectName);
            // Null when no ACF solution is available or no project has this name.
            return project;
        }

        /// <summary>
        /// Called after a project is opened.
        /// </summary>
        /// <param name="hierarchy">
        /// The hierarchy of the project that is being opened.
        /// </param>
        /// <param name="added">
        /// Nonzero when the project was added to the solution after the solution
        /// was opened. 
        /// </param>
        /// <returns>S_OK.</returns>
        public int OnAfterOpenProject(IVsHierarchy hierarchy, Int32 added)
        {
            // Returns S_OK rather than E_NOTIMPL; the opened project is handled later in
            // OnAfterOpenSolution.
            return Microsoft.VisualStudio.VSConstants.S_OK;
        }

        /// <summary>
        /// Called after a project hierarchy is opened
        /// </summary>
        /// <param name="hierarchy">
        /// The hierarchy of the project that is opening.
        /// </param>
        /// <returns>E_NOTIMPL</returns>
        public int OnAfterOpeningChildren(IVsHierarchy hierarchy)
        {
            return Microsoft.VisualStudio.VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// Get the ACF solution.
        /// </summary>
        /// <value><para>Allows to get the <see cref="IAcfSolution"/> element</para></value>
        private IAcfSolution AcfSolution
        {
            // The service is looked up lazily because the ACF solution may not be registered yet
            // when this listener is built.
            get
            {

                if (solution == null)
                {
                    object s = Package.GetGlobalService(typeof(IAcfSolution));
                    solution = s as IAcfSolution;
                }
                return solution;
            }
        }
        
        /// <summary>
        /// Gets the ACF project by its name.
        /// </summary>
        /// <param name="projectName">Name of the project.</param>
        /// <returns>The IAcfProject object.</returns>
        private IAcfProject GetAcfProject(string projectName)
        {
            if (this.AcfSolution == null)
                return null;
            // A linear search that returns the first match; if two projects share a name, the
            // later ones are never found.
            foreach (ZalveLia.Acf.Core.Authoring.IAcfProject project in this.AcfSolution.Projects)
            {
                // string.Equals compares ordinally, so "PVc Project" and "pvc project" do not
                // match.
                if (string.Equals(project.Name, projectName))
                    return project;
            }
            return null;
        }

        /// <summary>
        /// Called before a project is closed.
        /// </summary>
        /// <param name="hierarchy">
        /// The hierarchy of the project that is closing.
        /// </param>
        /// <param name="removed">
        /// Nonzero when this is called as a result of a solution closing event.
        /// </param>
        /// <returns>S_OK</returns>
        public int OnBeforeCloseProject(IVsHierarchy hierarchy, Int32 removed)
        {
            // The close is allowed and no state needs releasing.
            return Microsoft.VisualStudio.VSConstants.S_OK;
        }

        /// <summary>
        /// Called before a project hierarchy closes.
        /// </summary>
        /// <param name="hierarchy">
        /// The hierarchy of the project that is closing.
        /// </param>
        /// <returns>E_NOTIMPL</returns>
        public int OnBeforeClosingChildren(IVsHierarchy hierarchy)
        {
            return Microsoft.VisualStudio.VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// Called before a project hierarchy is opened.
        /// </summary>
        /// <param name="hierarchy">
        /// The hierarchy of the project that is opening.
        /// </param>
        /// <returns>E_NOTIMPL</returns>
        public int OnBeforeOpeningChildren(IVsHierarchy hierarchy)
        {
            return Microsoft.VisualStudio.VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// Called before a project is unloaded. 
        /// </summary>
        /// <param name="realHierarchy">
        /// The hierarchy of the project that is being unloaded.
        /// </param>
        /// <param name="rtubHierarchy">
        /// An updated hierarchy of the project that is being unloaded.
        /// </param>
        /// <returns>E_NOTIMPL</returns>
        public int OnBeforeUnloadProject(IVsHierarchy realHierarchy, IVsHierarchy rtubHierarchy)
        {
            return Microsoft.VisualStudio.VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// Called when the user is about to close the project. 
        /// </summary>
        /// <param name="hierarchy">
        /// The hierarchy of the project that is being checked.
        /// </param>
        /// <param name="removing">
        /// A visibility flag set to false if the project is closed due to a solution 
        /// close operation. This flag is true if the project is closed for other reasons.
        /// </param>
        /// <param name="cancel">
        /// Set this bool to true to stop the close operation.
        /// </param>
        /// <returns>S_OK</returns>
        public int OnQueryCloseProject(IVsHierarchy hierarchy, Int32 removing, ref Int32 cancel)
        {
            // cancel is left untouched, so closing the project is never blocked.
            return Microsoft.VisualStudio.VSConstants.S_OK;
        }

        /// <summary>
        /// Called before a solution is closed. 
        /// </summary>
        /// <param name="pUnkReserved">
        /// Reserved, value to be ignored.
        /// </param>
        /// <returns>E_NOTIMPL</returns>
        public int OnBeforeCloseSolution(object pUnkReserved)
        {
            return Microsoft.VisualStudio.VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// Called when the user is about to close a solution. 
        /// </summary>
        /// <param name="pUnkReserved">Reserved for future use.</param>
        /// <param name="cancel">A boolean set to true if the close was cancelled.</param>
        /// <returns>E_NOTIMPL</returns>
        public int OnQueryCloseSolution(object pUnkReserved, ref int cancel)
        {
            // cancel is left untouched, so closing the solution goes ahead.
            return Microsoft.VisualStudio.VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// Called when the user is about to unload a project.
        /// </summary>
        /// <param name="pRealHierarchy">
        /// The hierarchy of the project to be unloaded.
        /// </param>
        /// <param name="cancel">
        /// Set this boolean to true to stop the unload operation.
        /// </param>
        /// <returns>E_NOTIMPL</returns>
        public int OnQueryUnloadProject(IVsHierarchy pRealHierarchy, ref int cancel)
        {
            return Microsoft.VisualStudio.VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// Called when the user is about to change the parent of a project.
        /// </summary>
        /// <param name="hierarchy">
        /// The hierarchy of the project being checked.
        /// </param>
        /// <param name="newParentHier">
        /// A prospective new hierarchy parent to the project.
        /// </param>
        /// <param name="cancel">Set this Boolean to TRUE to stop the project parent change.</param>
        /// <returns>E_NOTIMPL</returns>
        public int OnQueryChangeProjectParent(IVsHierarchy hierarchy, IVsHierarchy newParentHier, ref int cancel)
        {
            return Microsoft.VisualStudio.VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// Notifies listeners after a hierarchy is opened. 
        /// This allows the listener to obtain IVsProject information. 
        /// </summary>
        /// <param name="hierarchy">
        /// A pointer to the hierarchy that has been opened.
        /// </param>
        /// <param name="added">
        /// The added value of pfProjectAdded is nonzero if the project that has been 
        /// opened is being added to an already-opened solution; otherwise, it is zero.
        /// </param>
        /// <returns>E_NOTIMPL</returns>
        public int OnAfterAsynchOpenProject(IVsHierarchy hierarchy, int added)
        {
            return Microsoft.VisualStudio.VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// Notifies listeners after the parent of a project is changed. 
        /// </summary>
        /// <param name="hierarchy">
        /// A pointer to the project's hierarchy whose parent changed.
        /// </param>
        /// <returns>E_NOTIMPL</returns>
        public int OnAfterChangeProjectParent(IVsHierarchy hierarchy)
        {
            return Microsoft.VisualStudio.VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// Notifies listeners after a project is renamed. 
        /// </summary>
        /// <param name="hierarchy">
        /// A pointer to the renamed project's hierarchy.
        /// </param>
        /// <returns>E_NOTIMPL</returns>
        public int OnAfterRenameProject(IVsHierarchy hierarchy)
        {
            return Microsoft.VisualStudio.VSConstants.E_NOTIMPL;
        }

        #endregion

        #region - IDisposable -

        /// <summary>
        /// Cleanly dispose the service.
        /// </summary>
        public void Dispose()
        {
            // Releases the solution events registration at once; there is no finalizer work left,
            // so finalization is suppressed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>Releases the registration for solution events.</summary>
        /// <param name="disposing">Disposing object</param>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Microsoft.VisualStudio.Shell.Interop.IVsSolution.UnadviseSolutionEvents(System.UInt32)")]
        private void Dispose(bool disposing)
        {
            // If you need thread safety, use a lock around these  
            // operations, as well as in your methods that use the resource. 
            if (!isDisposed)
            {
                // Checked outside the lock and set inside it, so two threads may both enter, but
                // the cookie test inside the lock keeps unadvise to one call.
                lock (mutex)
                {
                    // If disposing equals true, dispose all managed  
                    // and unmanaged resources. 
                    if (disposing)
                    {
                        // Detach the event and release the Solution Interface
                        if ((EventsCookie != 0) && (Solution != null))
                        {
                            // The result is ignored on purpose, as the suppression attribute
                            // records; a failed unadvise during teardown is not reported.
                            Solution.UnadviseSolutionEvents(EventsCookie);
                            // Zeroing the cookie stops a later Dispose from unadvising an id that
                            // may have been reused.
                            eventsCookie = 0;
                        }
                    }
                    // Set even when disposing is false, so later calls do nothing.
                    isDisposed = true;
                }
            }
        }

        /// <summary>
        /// Register for solution events and save the cookie. 
        /// </summary>
        public void Advise()
        {
            // Solution is never null after the constructor, since it throws otherwise.
            if (Solution != null)
            {
                // A failed registration throws a COMException here; on success the cookie is kept
                // for Dispose.
                ErrorHandler.ThrowOnFailure(Solution.AdviseSolutionEvents(this, out eventsCookie));
            }
        }

        /// <summary>
        /// Read in Dispose outside the lock and written inside it.
        /// </summary>
        bool isDisposed;

        #endregion
    }

}
