/*
 * Builds a graphic terminal project object the first time it is asked for and keeps it. The build
 * fetches two global services and wraps them in a services provider. It then trims the platform
 * type reported by the application manager, looks up the catalog entry with that id ignoring case,
 * and constructs the project and loads its info.
 */
using System.Linq;
using Microsoft.VisualStudio.Shell;
using SELDALOR.AutomationInterface.GraphicTerminal;
using SELDALOR.AutomationInterface.GraphicTerminal.Catalog;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager;
using JALROTIX.PVcGlobalDataService.Interfaces;

namespace JALROTIX.PVcPrjOrgPackage
{
    public class PVcMacroProvider
    {

        #region Properties

        #region PVcProject

        private ICcwGraphicTerminalProject m_PVcProject;
        /// <summary>
        /// PVc project instance from PVc bridge.
        /// </summary>
        public ICcwGraphicTerminalProject PVcProject
        {
            get 
            {
                // A null result is not kept, so every later access tries to build the project
                // again.
                if (m_PVcProject == null)
                {
                    m_PVcProject = GeneratePVcProject();
                }
                return m_PVcProject;
            }
        }

        private ICcwGraphicTerminalProject GeneratePVcProject()
        {
            var globalDataService = Package.GetGlobalService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;

            var pvcApplicationManager = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcApplicationManager;

            // The "as" casts give null rather than throwing when a service instance is of another
            // type.
            var servicesProvider = new PVcBridgeServicesProvider(globalDataService.GetPVcBridgeServicesLocal() as PVcBridgePackage.Services.PVcBridgeServicesLocal, pvcApplicationManager as PVcBridgePackage.Services.PVcBridgeServices);

            // The provider above is built before this check, and a null manager makes the method
            // return null.
            if (pvcApplicationManager == null)
            {
                return null;
            }

            var platformType = pvcApplicationManager.GetPlatformType();

            // The last underscore and everything after it are dropped, so "X_Y_Z" becomes "X_Y",
            // and a name with no underscore is kept whole.
            var index = platformType.LastIndexOf("_", System.StringComparison.Ordinal);

            if (index != -1)
            {
                platformType = platformType.Substring(0, index);
            }

            // FirstOrDefault yields null when no catalog id matches, and that null is passed to
            // the constructor below as it is.
            var graphicTerminal = new PvcCatalogProvider().GetGraphicTerminalCatalogDetails().FirstOrDefault(d => string.Equals(d.CatalogId, platformType, System.StringComparison.OrdinalIgnoreCase));

            var ccwProject = new CcwGraphicTerminalProject(graphicTerminal, servicesProvider);
            // Info is loaded before the object is returned and cached, so callers receive a loaded
            // project.
            ccwProject.LoadInfo();

            return ccwProject;
        }

        #endregion

        #endregion
    }
}
