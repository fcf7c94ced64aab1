namespace ZalveLia.Acf.VsxBase.Project
{
    using System;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;

    /// <summary>
    /// Listens to the solution events of the shell. <see cref="Initialize"/> subscribes, Dispose
    /// unsubscribes; subclasses override the *Core methods of the events they handle.
    /// </summary>
    public abstract class SolutionListener : IVsSolutionEvents3, IVsSolutionEvents4, IVsSolutionLoadEvents, IDisposable
    {
        private readonly IServiceProvider _serviceProvider;
        private IVsSolution _solution;
        private uint _eventsCookie;
        private bool _isDisposed;

        protected SolutionListener(IServiceProvider serviceProvider)
        {
            if (serviceProvider == null)
            {
                throw new ArgumentNullException("serviceProvider");
            }
            _serviceProvider = serviceProvider;
            _solution = serviceProvider.GetService(typeof(SVsSolution)) as IVsSolution;
        }

        protected IServiceProvider ServiceProvider
        {
            get { return _serviceProvider; }
        }

        protected IVsSolution Solution
        {
            get { return _solution; }
        }

        protected uint EventsCookie
        {
            get { return _eventsCookie; }
        }

        /// <summary>Subscribes to the solution events; without a solution service nothing is heard.</summary>
        public void Initialize()
        {
            if (_solution != null && _eventsCookie == 0)
            {
                ErrorHandler.ThrowOnFailure(_solution.AdviseSolutionEvents(this, out _eventsCookie));
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }
            if (disposing && _solution != null && _eventsCookie != 0)
            {
                _solution.UnadviseSolutionEvents(_eventsCookie);
                _eventsCookie = 0;
            }
            _isDisposed = true;
        }

        protected virtual int OnAfterOpenSolutionCore(object reserved, int isNewSolution) { return VSConstants.S_OK; }
        protected virtual int OnBeforeCloseSolutionCore(object reserved) { return VSConstants.S_OK; }
        protected virtual int OnAfterCloseSolutionCore(object reserved) { return VSConstants.S_OK; }
        protected virtual int OnAfterOpenProjectCore(IVsHierarchy hierarchy, int added) { return VSConstants.S_OK; }
        protected virtual int OnBeforeCloseProjectCore(IVsHierarchy hierarchy, int removed) { return VSConstants.S_OK; }
        protected virtual int OnAfterLoadProjectCore(IVsHierarchy stubHierarchy, IVsHierarchy realHierarchy) { return VSConstants.S_OK; }
        protected virtual int OnBeforeUnloadProjectCore(IVsHierarchy realHierarchy, IVsHierarchy stubHierarchy) { return VSConstants.S_OK; }

        public int OnAfterOpenSolution(object pUnkReserved, int fNewSolution) { return OnAfterOpenSolutionCore(pUnkReserved, fNewSolution); }
        public int OnBeforeCloseSolution(object pUnkReserved) { return OnBeforeCloseSolutionCore(pUnkReserved); }
        public int OnAfterCloseSolution(object pUnkReserved) { return OnAfterCloseSolutionCore(pUnkReserved); }
        public int OnAfterOpenProject(IVsHierarchy pHierarchy, int fAdded) { return OnAfterOpenProjectCore(pHierarchy, fAdded); }
        public int OnBeforeCloseProject(IVsHierarchy pHierarchy, int fRemoved) { return OnBeforeCloseProjectCore(pHierarchy, fRemoved); }
        public int OnAfterLoadProject(IVsHierarchy pStubHierarchy, IVsHierarchy pRealHierarchy) { return OnAfterLoadProjectCore(pStubHierarchy, pRealHierarchy); }
        public int OnBeforeUnloadProject(IVsHierarchy pRealHierarchy, IVsHierarchy pStubHierarchy) { return OnBeforeUnloadProjectCore(pRealHierarchy, pStubHierarchy); }

        public virtual int OnQueryCloseSolution(object pUnkReserved, ref int pfCancel) { return VSConstants.S_OK; }
        public virtual int OnQueryCloseProject(IVsHierarchy pHierarchy, int fRemoving, ref int pfCancel) { return VSConstants.S_OK; }
        public virtual int OnQueryUnloadProject(IVsHierarchy pRealHierarchy, ref int pfCancel) { return VSConstants.S_OK; }
        public virtual int OnAfterMergeSolution(object pUnkReserved) { return VSConstants.S_OK; }
        public virtual int OnBeforeOpeningChildren(IVsHierarchy pHierarchy) { return VSConstants.S_OK; }
        public virtual int OnAfterOpeningChildren(IVsHierarchy pHierarchy) { return VSConstants.S_OK; }
        public virtual int OnBeforeClosingChildren(IVsHierarchy pHierarchy) { return VSConstants.S_OK; }
        public virtual int OnAfterClosingChildren(IVsHierarchy pHierarchy) { return VSConstants.S_OK; }
        public virtual int OnAfterRenameProject(IVsHierarchy pHierarchy) { return VSConstants.S_OK; }
        public virtual int OnQueryChangeProjectParent(IVsHierarchy pHierarchy, IVsHierarchy pNewParentHier, ref int pfCancel) { return VSConstants.S_OK; }
        public virtual int OnAfterChangeProjectParent(IVsHierarchy pHierarchy) { return VSConstants.S_OK; }
        public virtual int OnAfterAsynchOpenProject(IVsHierarchy pHierarchy, int fAdded) { return VSConstants.S_OK; }

        public virtual int OnBeforeOpenSolution(string pszSolutionFilename) { return VSConstants.S_OK; }
        public virtual int OnBeforeBackgroundSolutionLoadBegins() { return VSConstants.S_OK; }
        public virtual int OnQueryBackgroundLoadProjectBatch(out bool pfShouldDelayLoadToNextIdle) { pfShouldDelayLoadToNextIdle = false; return VSConstants.S_OK; }
        public virtual int OnBeforeLoadProjectBatch(bool fIsBackgroundIdleBatch) { return VSConstants.S_OK; }
        public virtual int OnAfterLoadProjectBatch(bool fIsBackgroundIdleBatch) { return VSConstants.S_OK; }
        public virtual int OnAfterBackgroundSolutionLoadComplete() { return VSConstants.S_OK; }
    }
}
