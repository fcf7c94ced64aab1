/*
 * Static helpers around the Visual Studio shell for solution state: opening and closing the
 * solution, and checking whether it is open, debugging, building or downloading to a device. Each
 * helper looks up the service it needs through Package.GetGlobalService at call time. The one
 * exception is the selection monitor, which is cached after its first successful lookup. Methods
 * returning an HRESULT start from a failure code and return it unchanged when the service or file
 * is unavailable.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EnvDTE;
using EnvDTE80;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.DeviceManagement;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using OLE = Microsoft.VisualStudio.OLE.Interop;

#endregion

namespace ZalveLia.MLConverter.Vsx
{
    public static class SolutionItemsUtil
    {
        private static IVsMonitorSelection _monitorService;

        public static IVsMonitorSelection MonitorService
        {
            get
            {
                // Cached only once found; while the lookup returns null it is retried on each
                // access.
                if (_monitorService == null)
                {
                    _monitorService = Package.GetGlobalService(typeof (SVsShellMonitorSelection))
                        as IVsMonitorSelection;
                }
                return _monitorService;
            }
        }

        public static int CloseSolutionPromptSaveIfDirty()
        {
            int hr = unchecked((int)0x80004005);
            IVsSolution solution = Package.GetGlobalService(typeof(SVsSolution)) as IVsSolution;
            if (solution != null)
            {
                // The save prompt is always requested, and SkipDocs is added only when the ACF
                // solution reports at least one project.
                uint options = (uint)__VSSLNSAVEOPTIONS.SLNSAVEOPT_PromptSave;
                if (GetProjectCount() > 0)
                {
                    options |= (uint)__VSSLNSAVEOPTIONS.SLNSAVEOPT_SkipDocs;
                }
                hr = solution.CloseSolutionElement(options, null, 0);
            }
            return hr;
        }

        private static int GetProjectCount()
        {
            IAcfSolution solution = GetAcfSolution();
            if (solution != null)
            {
                return solution.Projects.Count();
            }
            // Having no service provider or no ACF solution counts as zero projects.
            return 0;
        }

        public static ServiceProvider GetServiceProvider()
        {
            DTE2 provider = Package.GetGlobalService(typeof (global::EnvDTE.DTE)) as global::EnvDTE80.DTE2;
            if (provider == null)
            {
                return null;
            }
            // Wraps the DTE object as an OLE service provider so managed code can query services
            // such as IAcfSolution; the caller owns the wrapper and disposes it.
            return new Microsoft.VisualStudio.Shell.ServiceProvider((OLE.IServiceProvider)provider);
        }

        public static IAcfSolution GetAcfSolution()
        {
            using (ServiceProvider sp = GetServiceProvider())
            {
                // The provider wrapper is disposed on return, after the service has been fetched;
                // the result is null when DTE is unavailable.
                return sp != null ? (IAcfSolution)sp.GetService(typeof (IAcfSolution)) : null;
            }
        }

        public static bool IsSolutionOpen()
        {
            DTE dte = (global::EnvDTE.DTE)Package.GetGlobalService(typeof (global::EnvDTE.DTE));
            return dte != null && dte.Solution != null && dte.Solution.IsOpen;
        }

        public static bool IsDebugging()
        {
            DTE2 dte = Package.GetGlobalService(typeof (global::EnvDTE.DTE)) as global::EnvDTE80.DTE2;

            // Any debugger mode other than design mode, such as break or run, counts as debugging.
            return dte != null && dte.Debugger.CurrentMode != dbgDebugMode.dbgDesignMode;
        }

        /// <summary>
        /// Verifies if any project from the solution is downloading
        /// </summary>
        public static bool IsDownloading()
        {
            IAcfSolution acfSolution = GetAcfSolution();
            if (acfSolution != null)
            {
                // Projects without a CamProject are skipped, and the first session manager found
                // downloading returns true.
                IEnumerable<IAcfProject> camProjects = acfSolution.Projects.Where(acfProject => acfProject.CamProject != null);

                foreach (IAcfProject acfProject in camProjects)
                {
                    AcfOnlineSessionManager onlineSessionManager =
                        acfProject.CamProject.OnlineSessionManager as AcfOnlineSessionManager;
                    if (onlineSessionManager != null && onlineSessionManager.IsDownloading)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Verifies if a Build context is currently in progress.
        /// </summary>
        public static bool IsBuildingContext()
        {
            if (MonitorService != null)
            {
                int isContextActive = 0;
                uint cookie = 0;
                Guid buildingContextGuid = VSConstants.UICONTEXT_SolutionBuilding;
                // The context's cookie is looked up on each call. If that lookup fails, or no
                // monitor service exists, the result is false, and the context counts as active
                // only when the flag equals 1.
                if (MonitorService.GetCmdUIContextCookie(ref buildingContextGuid, out cookie) == VSConstants.S_OK)
                {
                    MonitorService.IsCmdUIContextActive(cookie, out isContextActive);
                    return (isContextActive == 1);
                }
            }
            return false;
        }

        public static int OpenSolutionFile(string solutionFile)
        {
            int hr = unchecked((int)0x80004005);

            FileInfo file = new FileInfo(solutionFile);
            // A missing file returns the failure code without contacting the solution service.
            if (!file.Exists)
            {
                return hr;
            }

            IVsSolution2 solution = Package.GetGlobalService(typeof (IVsSolution)) as IVsSolution2;
            if (solution != null)
            {
                hr = solution.OpenSolutionFile(0, solutionFile);
            }
            return hr;
        }
    }
}
