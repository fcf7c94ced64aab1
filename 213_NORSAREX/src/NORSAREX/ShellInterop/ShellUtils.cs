/*
 * Static helpers that reach Visual Studio services through Package.GetGlobalService. The DTE2
 * automation object supplies the main window handle, which MainWindow turns into a WPF Window
 * through HwndSource. The tool window helpers look up or create a frame by GUID and instance id
 * before showing or closing it. IsLCContext reads SelectionNodeListener.CurrentSelection through
 * two private lookups and compares a project name or type name with "Light Curtain".
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.VsxBase.Hierarchy;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using NORSAREX.Base;
using EnvDTE80;

namespace NORSAREX.ShellInterop
{
    public static class ShellUtils
    {
        public static DTE2 ApplicationObject => Package.GetGlobalService(typeof(SDTE)) as DTE2;


        public static int MainWindowHandle
        {
            get
            {
                var app = ApplicationObject;
                // A handle of 0 stands for "no automation object available".
                return app != null ? (int)app.MainWindow.HWnd : 0;
            }
        }

        public static Window MainWindow
        {
            get
            {
                // When no HwndSource wraps the handle, the getter throws rather than returning
                // null.
                var source = HwndSource.FromHwnd(new IntPtr(MainWindowHandle));
                if (source != null)
                    return source.RootVisual as Window;

                throw new LcException(typeof(ShellUtils).ToString(), "Failed to get the main window.");
            }
        }

        public static void OpenToolWindow(Guid guid, int windowId)
        {
            IVsWindowFrame frame = GetToolWindow(guid, windowId, true);

            if (frame != null)
            {
                ErrorHandler.ThrowOnFailure(frame.Show());
            }
        }

        public static void CloseToolWindow(Guid guid, int windowId)
        {
            // Passes create as true, so a tool window that does not exist yet is created before
            // being closed.
            IVsWindowFrame frame = GetToolWindow(guid, windowId, true);

            if (frame != null)
            {
                ErrorHandler.ThrowOnFailure(frame.CloseFrame(0x10100u));
            }
        }

        public static IVsWindowFrame GetToolWindow(Guid guid, int windowId, bool create)
        {
            IVsWindowFrame frame = null;
            var vsShell = Package.GetGlobalService(typeof(SVsUIShell)) as IVsUIShell;

            if (vsShell != null)
            {
                // With create true the shell forces creation; otherwise it only finds an existing
                // window. The frame stays null if the shell service is missing or nothing is
                // found.
                var attr = (uint)(create ? __VSFINDTOOLWIN.FTW_fForceCreate : __VSFINDTOOLWIN.FTW_fFindFirst);
                vsShell.FindToolWindowEx(attr, ref guid, (uint)windowId, out frame);
            }

            return frame;
        }

        public static void UpdateCommandUI(bool fImmediateUpdate = false)
        {
            var shell = Package.GetGlobalService(typeof (IVsUIShell)) as IVsUIShell;
            // The flag is passed as 1 or 0 because the shell call takes an integer.
            if (shell != null) 
                shell.UpdateCommandUI(fImmediateUpdate ? 1 : 0);
        }

        public static bool IsLCContext()
        {
            var camProject = GetSelectedCamProject();
            if (camProject == null)
                return false;

            IAcfProject project = GetCurrentSelectedProject();
            // The selected project's name is preferred; without one, the type name of the selected
            // CAM project is compared instead.
            string projectType = project != null ? project.Name : camProject.GetType().ToString();
            return projectType.EqualsOrdinal("Light Curtain", true);
        }

        private static IAcfCamProject GetSelectedCamProject()
        {
            var solution = Package.GetGlobalService(typeof(IAcfSolution)) as IAcfSolution;
            // A solution counts only if it has a non-blank full name and at least one project.
            if (solution == null || string.IsNullOrWhiteSpace(solution.FullName))
                return null;

            if (solution.Projects == null || solution.Projects.Count == 0)
                return null;

            var selection = SelectionNodeListener.CurrentSelection;
            if (selection == null)
                return null;

            if (selection.SelectionByProject != null && selection.SelectionByProject.Count > 0)
                return selection.SelectionByProject.First().Key;

            return null;
        }

        private static IAcfProject GetCurrentSelectedProject()
        {
            // CurrentSelection is not null-checked here; IsLCContext calls this only after
            // GetSelectedCamProject found it non-null.
            foreach (var selection in SelectionNodeListener.CurrentSelection.NewHierarchy)
            {
                if (selection.Node == null)
                    continue;

                var proj = GetAcfElementFromHierarchy<IAcfProject>(selection.Node.Selection);
                if (proj != null)
                    return proj;
            }

            return null;
        }

        /// <summary>
        /// Walks up the node parent chain until a selection's Project is a T, returning default
        /// when the chain ends.
        /// </summary>
        private static T GetAcfElementFromHierarchy<T>(IAcfSelection acfSelection)
        {
            while (true)
            {
                if (acfSelection == null)
                    return default(T);

                if (acfSelection.Project is T)
                    return (T)acfSelection.Project;

                if (acfSelection.Node == null || acfSelection.Node.Parent == null)
                    break;

                acfSelection = acfSelection.Node.Parent.Selection;
            }

            return default(T);
        }
    }
}
