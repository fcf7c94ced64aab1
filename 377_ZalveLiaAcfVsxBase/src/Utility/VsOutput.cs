namespace ZalveLia.Acf.VsxBase.Utility
{
    using System;
    using System.Diagnostics;
    using System.Security.Cryptography;
    using System.Text;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;

    /// <summary>
    /// Writes to the shell's output window: the general pane when no pane name is given, the debug
    /// pane for debug messages, or a pane of the given name, created on first use. Without a shell
    /// (no output window service) the text goes to the trace listeners.
    /// </summary>
    public sealed partial class VsOutput
    {
        private static readonly VsOutput _instance = new VsOutput();

        private VsOutput()
        {
        }

        /// <summary>The instance that the ACF package registers as its output service.</summary>
        public static VsOutput Instance
        {
            get { return _instance; }
        }

        public static void PrintToOutputWindow(string message)
        {
            Print(null, message, false, false);
        }

        public static void PrintToOutputWindow(string message, bool show)
        {
            Print(null, message, show, show);
        }

        public static void PrintToOutputWindow(string message, bool show, bool activeFocus)
        {
            Print(null, message, show, activeFocus);
        }

        public static void PrintToOutputWindow(string message, string wndName)
        {
            Print(wndName, message, false, false);
        }

        public static void PrintToOutputWindow(string message, bool show, string wndName)
        {
            Print(wndName, message, show, show);
        }

        public static void PrintToDebugOutputWindow(string message, bool show)
        {
            IVsOutputWindowPane pane = GetPane(VSConstants.OutputWindowPaneGuid.DebugPane_guid, null);
            Write(pane, message, show, show);
        }

        public static void ClearOutputWindow()
        {
            ClearOutputWindow(null);
        }

        public static void ClearOutputWindow(string wndName)
        {
            IVsOutputWindowPane pane = GetPane(PaneGuid(wndName), wndName);
            if (pane != null)
            {
                pane.Clear();
            }
        }

        public static void WriteToStatusBar(string message)
        {
            IVsStatusbar statusBar = GetService(typeof(SVsStatusbar)) as IVsStatusbar;
            if (statusBar == null)
            {
                Trace.WriteLine(message);
                return;
            }
            int frozen;
            statusBar.IsFrozen(out frozen);
            if (frozen == 0)
            {
                statusBar.SetText(message ?? string.Empty);
            }
        }

        /// <summary>
        /// The pane of a name: the general pane for no name, else a GUID made from the name, so the
        /// same name always finds the same pane.
        /// </summary>
        internal static Guid PaneGuid(string wndName)
        {
            if (string.IsNullOrEmpty(wndName))
            {
                return VSConstants.OutputWindowPaneGuid.GeneralPane_guid;
            }
            using (MD5 md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(wndName)));
            }
        }

        private static void Print(string wndName, string message, bool show, bool activeFocus)
        {
            Write(GetPane(PaneGuid(wndName), wndName), message, show, activeFocus);
        }

        private static void Write(IVsOutputWindowPane pane, string message, bool show, bool activeFocus)
        {
            string line = (message ?? string.Empty) + Environment.NewLine;
            if (pane == null)
            {
                Trace.Write(line);
                return;
            }
            pane.OutputStringThreadSafe(line);
            if (show)
            {
                ShowOutputWindow(activeFocus);
                pane.Activate();
            }
        }

        private static IVsOutputWindowPane GetPane(Guid paneGuid, string wndName)
        {
            IVsOutputWindow output = GetService(typeof(SVsOutputWindow)) as IVsOutputWindow;
            if (output == null)
            {
                return null;
            }
            IVsOutputWindowPane pane;
            if (ErrorHandler.Failed(output.GetPane(ref paneGuid, out pane)) || pane == null)
            {
                string title = string.IsNullOrEmpty(wndName) ? Properties.Resources.GeneralPaneTitle : wndName;
                if (ErrorHandler.Failed(output.CreatePane(ref paneGuid, title, 1, 1)) ||
                    ErrorHandler.Failed(output.GetPane(ref paneGuid, out pane)))
                {
                    return null;
                }
            }
            return pane;
        }

        private static void ShowOutputWindow(bool activeFocus)
        {
            IVsUIShell shell = GetService(typeof(SVsUIShell)) as IVsUIShell;
            if (shell == null)
            {
                return;
            }
            Guid outputWindow = new Guid(ToolWindowGuids80.Outputwindow);
            IVsWindowFrame frame;
            if (ErrorHandler.Succeeded(shell.FindToolWindow((uint)__VSFINDTOOLWIN.FTW_fForceCreate, ref outputWindow, out frame)) && frame != null)
            {
                if (activeFocus)
                {
                    frame.Show();
                }
                else
                {
                    frame.ShowNoActivate();
                }
            }
        }

        private static object GetService(Type serviceType)
        {
            // Without a shell (a tool or a test) this is null and the caller falls back to trace.
            return Context.GlobalServices.Get(serviceType);
        }
    }
}
