/*
 * Subscribes to Visual Studio solution events and turns four of them into a refresh of every
 * registered feature: after a solution opens or closes, and after a project opens or loads. Each
 * refresh passes the listener itself as sender and a property name such as
 * "Solution.OnAfterOpenSolution", so features can tell which event fired. The IVsSolution is found
 * through a service provider that wraps the DTE object, and both are looked up once and cached.
 * FeatureMatrixPackage constructs the listener and then calls Advise; nothing arrives before
 * Advise, and Dispose detaches using the stored cookie.
 */
namespace SELDALOR.FeatureMatrix
{
    using System;
    using System.ComponentModel;

    using EnvDTE80;

    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;

    /// <summary>
    /// Listens for VS Solution events.
    /// </summary>
    public class SolutionListener : IVsSolutionEvents3, IVsSolutionEvents2, IVsSolutionEvents, IVsSolutionEvents4, IDisposable
    {
        /// <summary>
        /// Source of the feature matrix service that receives the refreshes.
        /// </summary>
        private readonly FeatureMatrixPackage _package;
        /// <summary>
        /// Wrapped as an OLE service provider to locate the solution service.
        /// </summary>
        private readonly DTE2 _applicationObject;
        /// <summary>
        /// Cookie from AdviseSolutionEvents; zero means not subscribed, and it is reset to zero
        /// after unadvising.
        /// </summary>
        private uint _eventsCookie;

        private IVsSolution _solution;
        private IServiceProvider _serviceProvider;
        /// <summary>
        /// Keeps Dispose from running its cleanup twice.
        /// </summary>
        private bool _isDisposed;  

        public SolutionListener(FeatureMatrixPackage pkg, DTE2 applicationObject)
        {
            this._package = pkg;
            this._applicationObject = applicationObject;
        }

        /// <summary>
        /// When the solution service cannot be found this does nothing, so the cookie stays zero
        /// and Dispose skips unadvising. A failing HRESULT from the subscription becomes an
        /// exception through ThrowOnFailure.
        /// </summary>
        public void Advise()
        {
            if (this.Solution != null)
            {
                ErrorHandler.ThrowOnFailure(this.Solution.AdviseSolutionEvents(this, out this._eventsCookie));
            }
        }

        protected uint EventsCookie => this._eventsCookie;

        /// <summary>
        /// A null lookup result is not cached, because ?? evaluates the lookup again on the next
        /// access.
        /// </summary>
        protected virtual IVsSolution Solution
        {
            get
            {
                return this._solution ??
                       (this._solution = this.ServiceProvider.GetService(typeof(SVsSolution)) as IVsSolution);
            }
        }

        /// <summary>
        /// The cast requires the DTE object to implement the OLE IServiceProvider interface, and an
        /// InvalidCastException follows if it does not. The provider is created once and reused.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification="don't dispose applicationObject")]
        protected virtual IServiceProvider ServiceProvider
        {
            get
            {
                return this._serviceProvider ??
                       (this._serviceProvider = new ServiceProvider((
                           Microsoft.VisualStudio.OLE.Interop.IServiceProvider) this._applicationObject));
            }
        }

        /// <summary>
        /// The package property creates the matrix service on first use, so the first solution
        /// event can be what instantiates it.
        /// </summary>
        private void Refresh(object sender, PropertyChangedEventArgs e)
        {
            if (this._package == null)
            {
                return;
            }

            if (this._package.CcwFeatureMatrixService == null)
            {
                return;
            }

            this._package.CcwFeatureMatrixService.Refresh(sender, e);
        }

        /// <summary>
        /// Handlers return S_OK whether or not any feature reacts to the refresh.
        /// </summary>
        public int OnAfterCloseSolution(object pUnkReserved)
        {
            this.Refresh(this, new PropertyChangedEventArgs("Solution.OnAfterCloseSolution"));
            return VSConstants.S_OK;
        }

        public int OnAfterClosingChildren(IVsHierarchy pHierarchy)
        {
            return VSConstants.S_OK;
        }

        public int OnAfterLoadProject(IVsHierarchy pStubHierarchy, IVsHierarchy pRealHierarchy)
        {
            this.Refresh(this, new PropertyChangedEventArgs("Solution.OnAfterLoadProject"));
            return VSConstants.S_OK;
        }

        public int OnAfterMergeSolution(object pUnkReserved)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Refreshes whether the project was added to the solution or opened with it, because
        /// fAdded is not checked.
        /// </summary>
        public int OnAfterOpenProject(IVsHierarchy pHierarchy, int fAdded)
        {
            this.Refresh(this, new PropertyChangedEventArgs("Solution.OnAfterOpenProject"));
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Refreshes for both new and existing solutions, because fNewSolution is not checked.
        /// </summary>
        public int OnAfterOpenSolution(object pUnkReserved, int fNewSolution)
        {
            this.Refresh(this, new PropertyChangedEventArgs("Solution.OnAfterOpenSolution"));
            return VSConstants.S_OK;
        }

        public int OnAfterOpeningChildren(IVsHierarchy pHierarchy)
        {
            return VSConstants.S_OK;
        }

        public int OnBeforeCloseProject(IVsHierarchy pHierarchy, int fRemoved)
        {
            return VSConstants.S_OK;
        }

        public int OnBeforeCloseSolution(object pUnkReserved)
        {
            return VSConstants.S_OK;
        }

        public int OnBeforeClosingChildren(IVsHierarchy pHierarchy)
        {
            return VSConstants.S_OK;
        }

        public int OnBeforeOpeningChildren(IVsHierarchy pHierarchy)
        {
            return VSConstants.S_OK;
        }

        public int OnBeforeUnloadProject(IVsHierarchy pRealHierarchy, IVsHierarchy pStubHierarchy)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Query handlers leave pfCancel unchanged, so they never veto a close or unload.
        /// </summary>
        public int OnQueryCloseProject(IVsHierarchy pHierarchy, int fRemoving, ref int pfCancel)
        {
            return VSConstants.S_OK;
        }

        public int OnQueryCloseSolution(object pUnkReserved, ref int pfCancel)
        {
            return VSConstants.S_OK;
        }

        public int OnQueryUnloadProject(IVsHierarchy pRealHierarchy, ref int pfCancel)
        {
            return VSConstants.S_OK;
        }

        public int OnAfterAsynchOpenProject(IVsHierarchy pHierarchy, int fAdded)
        {
            return VSConstants.S_OK;
        }

        public int OnAfterChangeProjectParent(IVsHierarchy pHierarchy)
        {
            return VSConstants.S_OK;
        }

        public int OnAfterRenameProject(IVsHierarchy pHierarchy)
        {
            return VSConstants.S_OK;
        }

        public int OnQueryChangeProjectParent(IVsHierarchy pHierarchy, IVsHierarchy pNewParentHier, ref int pfCancel)
        {
            return VSConstants.S_OK;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The cleanup runs only when disposing is true, yet the flag is still set when it is
        /// false. In that case a later Dispose() skips unadvising.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this._isDisposed)
            {
                if (disposing)
                {
                    // Unregister Solution events
                    if (this.EventsCookie != 0 && this.Solution != null)
                    {
                        // The returned HRESULT is ignored, and zeroing the cookie stops a second
                        // unadvise from being attempted.
                        this.Solution.UnadviseSolutionEvents(this.EventsCookie);
                        this._eventsCookie = 0;
                    }
                }

                this._isDisposed = true;
            }
        }

    }
}
