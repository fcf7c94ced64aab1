/*
 * Decides whether a panel device, identified by vendor, product code and product type, may have
 * its firmware updated, and records the connection path to use for it. ReadyForFlash looks up the
 * project organization service. It accepts the standalone shell, or the CCW-hosted shell when
 * GetPVcContext reports true, and then requires an open application that is not downloading.
 * SetConnectionPath picks the first solution project whose CAM project is a PvcLibrary and saves
 * the path against that project's location through the same service.
 */
using System.Linq;
using SELDALOR.ControlFlash;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using Microsoft.VisualStudio.Shell;
using SELDALOR.PVC.Globalization;
using ZalveLia.Acf.Core.Authoring;

namespace SELDALOR.PVC.vsx
{
    public class FlashablePanel : IFlashableDevice
    {
        public FlashablePanel(ushort vendorId, ushort productCode, ushort productType)
        {
            this.VendorId = vendorId;
            this.ProductCode = productCode;
            this.ProductType = productType;
        }
        #region IFlashableDevice Members

        public bool ReadyForFlash(string connectionPath, out string errorMessage)
        {
            // The unknown-error text stays as the message for every false return except the
            // downloading case, and only success clears it.
            errorMessage = ShellAndIFRes.DeviceNotReadyForFirmwareUpdate_UnknownError;
            IPVcPrjOrgService prjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if(prjOrgService == null)
            {
                return false;
            }
            /// FB: If we are in standalone mode return true.
            /// OEM: If PVC is invoked from INTG and the current solution is associated with a corresponding INTG solution return true.
            bool bPVCFromIntg = prjOrgService.GetPVcContext();
            // Because && binds tighter than ||, this reads as (hosted in CCW and GetPVcContext
            // true) or standalone.
            if (PVcShellEnvironment.PVcinCCW == (PVcShellEnvironment)prjOrgService.GetPVcShellEnvironment() && bPVCFromIntg ||
                PVcShellEnvironment.PVcStandalone == (PVcShellEnvironment)prjOrgService.GetPVcShellEnvironment())
            {
                // A closed application falls through to return false with the unknown-error
                // message.
                if (prjOrgService.IsApplicationOpen())
                {
                    if (prjOrgService.IsApplicationDownloading())
                    {
                        errorMessage = ShellAndIFRes.DeviceNotReadyForFirmwareUpdate_IsDownloading;
                        return false;
                    }
                    //// All checks satisfied. Ok to proceed with firmware update.
                    errorMessage = string.Empty;
                    return true;
                }
            }
            return false;
        }

        public void SetConnectionPath(string path)
        {
            IPVcPrjOrgService prjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            IAcfSolution solution = Package.GetGlobalService(typeof(IAcfSolution)) as IAcfSolution;
            string projectPath = string.Empty;
            // Only the first PvcLibrary project counts, because the loop breaks once one is found.
            foreach (IAcfProject project in solution.Projects)
            {
                PvcLibrary pvcLibrary = project.CamProject as PvcLibrary;
                if (null != pvcLibrary)
                {
                    // Joins the folder and the node's FullName with a backslash, so C:\Proj and
                    // App give C:\Proj\App.
                    projectPath = project.ProjectFolder + @"\" + pvcLibrary.PvcNode.FullName;
                    break;
                }
            }
            // With no PvcLibrary project the path stays empty and nothing is saved.
            if (!string.IsNullOrEmpty(projectPath))
            {
                prjOrgService.SaveCommunicationPath(projectPath, path);
            }
        }

        public ushort ProductCode
        {
            get;
            set;
        }

        public ushort ProductType
        {
            get;
            set;
        }

        public ushort VendorId
        {
            get;
            set;
        }

        #endregion
    }
}
