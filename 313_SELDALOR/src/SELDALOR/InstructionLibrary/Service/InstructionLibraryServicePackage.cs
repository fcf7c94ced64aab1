using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using TorvaZa.RA_CCW_InstructionLibraryService;
using SELDALOR.InstructionLibrary.Interop;
using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;

namespace SELDALOR.InstructionLibrary.Service
{
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)] // Info on this package for Help/About                          
    [Guid(GuidList.GuidSeldaLorInstructionLibraryServicePkgString)]
    [ProvideService(typeof(SInstructionLibraryService))]
    [ProvideAutoLoad(UIContextGuids80.NoSolution)]
    public sealed class InstructionLibraryServicePackage : Package
    {
        readonly object syncroObj = new object();

        private static IInstructionLibraryService ccwInstrunctionLibService;

        /////////////////////////////////////////////////////////////////////////////
        // Overridden Package Implementation

        #region Package Members
        /// <summary>
        /// Initialization of the package; this method is called right after the package is sited, so this is the place
        /// where you can put all the initialization code that rely on services provided by VisualStudio.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            ((IServiceContainer)this).AddService(typeof(SInstructionLibraryService), CreateService, true);

        }

        private object CreateService(IServiceContainer container, Type serviceType)
        {
            // Only answers requests made on this package's own container.
            if (container != this)
                return null;

            if (typeof(SInstructionLibraryService) != serviceType)
                return null;

            // Every request gets the same shared instance held in a static field.
            return CcwInstructionLibService;
        }

        #endregion

        public IInstructionLibraryService CcwInstructionLibService
        {
            get
            {
                // The lock keeps concurrent first requests from creating two service instances.
                lock (syncroObj)
                {
                    return ccwInstrunctionLibService ?? (ccwInstrunctionLibService = new InstructionLibraryService());
                }
            }
        }
    }
}
