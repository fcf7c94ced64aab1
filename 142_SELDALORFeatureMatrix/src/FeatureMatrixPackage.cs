namespace SELDALOR.FeatureMatrix
{
    using System;
    using System.ComponentModel.Design;
    using System.Diagnostics;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;

    using EnvDTE80;

    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;

    /// <summary>
    /// This is the class that implements the package exposed by this assembly.
    /// </summary>
    /// <remarks>
    /// <para>The minimum requirement for a class to be considered a valid package for Visual Studio
    /// is to implement the IVsPackage interface and register itself with the shell. This package uses
    /// the helper classes defined inside the Managed Package Framework (MPF) to do it: it derives from
    /// the Package class that provides the implementation of the IVsPackage interface and uses the
    /// registration attributes defined in the framework to register itself and its components with the shell.
    /// These attributes tell the pkgdef creation utility what data to put into .pkgdef file.
    /// </para>
    /// </remarks>
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    [ProvideAutoLoad("{ADFC4E64-0397-11D1-9F4E-00A0C911004F}")]
    [Guid(GuidList.guidRA_CCW_FeatureMatrixPkgString)]
    [ProvideService(typeof(ICcwFeatureMatrixService))]
    public sealed class FeatureMatrixPackage : Package, IDisposable
    {
        private readonly object _syncroObj;
        private SolutionListener _solutionListener;
        /// <summary>
        /// Static, so every package instance hands out the same registry.
        /// </summary>
        private static ICcwFeatureMatrixService _ccwFeatureMatrixService;
        private bool _disposed;

        /// <summary>
        /// Default constructor of the package.
        /// Inside this method you can place any initialization code that does not require
        /// any Visual Studio service because at this point the package object is created but
        /// not sited yet inside Visual Studio environment. The place to do all the other
        /// initialization is the Initialize method.
        /// </summary>
        public FeatureMatrixPackage()
        {
            Trace.WriteLine(
                string.Format(CultureInfo.CurrentCulture, "Entering constructor for: {0}", this.ToString()));
            this._syncroObj = new object();
        }

        /////////////////////////////////////////////////////////////////////////////
        // Overriden Package Implementation

        #region Package Members

        /// <summary>
        /// Initialization of the package; this method is called right after the package is sited, so this is the place
        /// where you can put all the initialization code that rely on services provided by VisualStudio.
        /// </summary>
        protected override void Initialize()
        {
            // Base initialization runs first. The registry is then added with promote set to true,
            // so other packages can get it from the shell. The callback delays creating it until
            // the first request.
            base.Initialize();

            ((IServiceContainer) this).AddService(typeof(ICcwFeatureMatrixService), this.CreateService, true);

            this.InitializeSolutionListener();
        }

        #endregion Package Members

        /// <summary>
        /// Answers only for this package's container and only for ICcwFeatureMatrixService. Any
        /// other request gets null.
        /// </summary>
        private object CreateService(IServiceContainer container, Type serviceType)
        {
            if (container != this)
            {
                return null;
            }

            if (typeof(ICcwFeatureMatrixService) != serviceType)
            {
                return null;
            }

            return this.CcwFeatureMatrixService;
        }

        public ICcwFeatureMatrixService CcwFeatureMatrixService
        {
            get
            {
                lock (this._syncroObj)
                {
                    // Created on first access under the lock, so concurrent callers receive one
                    // instance. Its constructor subscribes it to EventListener notices.
                    return _ccwFeatureMatrixService ?? (_ccwFeatureMatrixService = new CcwFeatureMatrixService());
                }
            }
        }

        private void InitializeSolutionListener()
        {
            // If the DTE is not available, no listener is created. Features are then refreshed
            // only by EventListener notices.
            DTE2 applicationObject = GetGlobalService(typeof(SDTE)) as DTE2;
            if (applicationObject != null)
            {
                this._solutionListener = new SolutionListener(this, applicationObject);
                // Advise subscribes to solution events. The cookie it stores is what Dispose needs
                // to unsubscribe.
                this._solutionListener.Advise();
            }
        }

        /// <summary>
        /// Disposes the listener at most once. Later calls only set the flag again.
        /// </summary>
        public void Dispose()
        {
            if (!this._disposed)
            {
                this._solutionListener?.Dispose();
            }

            this._disposed = true;
            GC.SuppressFinalize(this);
        }

    }
}
