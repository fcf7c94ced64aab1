/*
 * Ties solution and project closing to the LCD display package's tool windows, and allows window
 * requests only while a library resource exists. Solution events close the package's windows when
 * the solution closes, or when the closing project's hierarchy matches a project whose CamProject
 * is an IIsa5Library. Show and F1-keyword requests reach the package only when FindResource
 * returns a resource. Column visibility goes straight to the window without that check.
 */
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.VsxBase.Project;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Workbench.LCDDisplay.Aam;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace ZalveLia.ObviFen.Workbench.LCDDisplay.Vsx
{
    [Guid("588418f8-ca65-4210-89d4-3c6f25bd3db5")]
    public class LCDDisplayToolWindowService : SolutionListener, IWbLCDDisplayToolWindowService
	{   
        #region Private data
        private readonly LCDDisplayPackage _package;
        #endregion Private data

        #region LCDDisplayToolWindowService
        public LCDDisplayToolWindowService(LCDDisplayPackage package) : base(package)
        {
            _package = package;
        }

        #endregion LCDDisplayToolWindowService

        #region Overrides

        protected override int OnBeforeCloseSolutionCore(object reserved)
        {
            // The base result is kept and returned after the windows close, so closing them does
            // not change the code reported to the shell.
            int res = base.OnBeforeCloseSolutionCore(reserved);
            if (_package != null)
            {
                _package.CloseWindows();
            }
            return res;
        }

        protected override int OnBeforeCloseProjectCore(IVsHierarchy hierarchy, int removed)
        {
            IAcfSolution solution = AcfShell.Shell.GetService(typeof(IAcfSolution)) as IAcfSolution;
            if (solution != null)
            {
                // Every library project is compared, not only the first, so CloseWindows can run
                // more than once if several projects resolve to the closing hierarchy.
                List<IAcfProject> projects = solution.Projects.Where(p => p.CamProject is IIsa5Library).ToList();
                IVsHierarchy hierarchyProject;
                foreach (IAcfProject project in projects)
                {
                    hierarchyProject = GetProjectHierarchy(project);
                    if (hierarchyProject != null && hierarchyProject == hierarchy)
                    {
                        _package.CloseWindows();
                    }
                }
            }
            // The base handler runs only after any matching windows have been closed.
            return base.OnBeforeCloseProjectCore(hierarchy, removed);
        }

        /// <summary>
        /// Resolves a project to its shell hierarchy by its FullName; returns null when no
        /// IVsSolution service is available, which makes the caller skip that project.
        /// </summary>
        private static IVsHierarchy GetProjectHierarchy(IAcfProject project)
        {
            IVsHierarchy hierarchyProject = null;
            IVsSolution solution = project.CamProject.GetService(typeof(SVsSolution)) as IVsSolution;
            if (solution != null)
            {
                solution.GetProjectOfUniqueName(project.FullName, out hierarchyProject);
            }
            return hierarchyProject;
        }

        #endregion Overrides

        #region Methods

        public void ShowToolWindow(ToolWindowKind windowKind)
        {
            if (_package != null)
            {
                IIsa5Resource resource = FindResource();
                if (resource != null)
                {
                    _package.ShowToolWindow(false, true, windowKind);
                }
            }
        }

        public void SetToolWindowColumnVisibility(ToolWindowKind toolWindowKind, bool isVisible, string columnName)
        {
            int toolWindowId = LCDDisplayPackage.GetToolWindowIndex(toolWindowKind);
            // The tool window id comes from the window kind, and passing true lets FindToolWindow
            // create the window if it does not exist yet.
            LCDDisplayToolWindow window = _package.FindToolWindow(typeof(LCDDisplayToolWindow), toolWindowId, true) as LCDDisplayToolWindow;
            // A null window leaves the column state unchanged.
            if (window != null) window.SetColumnVisibility(isVisible, columnName);
        }

        public void SetF1Keyword(ToolWindowKind windowKind, string f1KeyworkValue)
        {
            if (_package != null)
            {
                IIsa5Resource resource = FindResource();
                if (resource != null)
                {
                    _package.SetF1Keyword(windowKind, f1KeyworkValue);
                }
            }
        }

        public void ShowLCDDisplayToolWindow()
        {
            ShowToolWindow(ToolWindowKind.LCDDisplayWindow);
        }

        /// <summary>
        /// Kept for older callers; it always targets the LCD display window.
        /// </summary>
        [Obsolete]
        public void SetF1Keyword(string f1KeyworkValue)
        {
            this.SetF1Keyword(ToolWindowKind.LCDDisplayWindow, f1KeyworkValue);
        }

        public static IIsa5Resource FindResource()
        {
            IIsa5Resource res = null;
            IAcfSolution solution = AcfShell.Shell.GetService(typeof(IAcfSolution)) as IAcfSolution;
            if (solution != null)
            {
                // Only the first library project, its first configuration and that configuration's
                // first resource are considered; if any of these is missing the result is null,
                // and ShowToolWindow and SetF1Keyword then do nothing.
                IAcfProject libraryProject = solution.Projects.FirstOrDefault(p => p.CamProject is IIsa5Library);
                if (libraryProject != null)
                {
                    IIsa5Library library = libraryProject.CamProject as IIsa5Library;
                    if (library != null)
                    {
                        IAcfConfiguration configuration = library.Configurations.FirstOrDefault() as IAcfConfiguration;
                        if (configuration != null)
                        {
                            IAcfResource resource = configuration.Resources.FirstOrDefault() as IAcfResource;
                            if (resource != null)
                            {
                                // A resource that is not an IIsa5Resource also gives null here.
                                res = resource as IIsa5Resource;
                            }
                        }
                    }
                }
            }
            return res;
        }

        #endregion Methods
    }
}
