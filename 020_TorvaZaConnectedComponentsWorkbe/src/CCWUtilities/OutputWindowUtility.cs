/*
 * Writes text to, clears, removes and shows Visual Studio Output window panes, reaching them
 * through two shell paths: the DTE automation model, where a pane is looked up by title, and the
 * IVsOutputWindow service, where a pane is keyed by GUID. Each writer first resolves a pane,
 * creating it when absent, then optionally clears it, activates it, optionally brings the whole
 * tool window forward through BringUpOutputWindow, and writes the message last. Remove and clear
 * look a pane up without creating one, so a missing pane makes them do nothing. A missing service
 * or pane ends in an early return or null rather than an error for the caller.
 */
using EnvDTE;
using EnvDTE80;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Windows;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using SELDALOR.Core.Globalization;
using SELDALOR.Logger;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    /// <summary>
    /// This class provides utility methods that deal with the Output window and
    /// Output window panes
    /// </summary>
    public static class OutputWindowUtility
    {
        private static CCWLogger _logger = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static CCWLogger Logger
        {
            get
            {
                // Created on first use and named after the declaring type found by reflection.
                if (_logger == null)
                {
                    _logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }

                return _logger;
            }
        }

        /// <summary>
        ///     Brings up the Output Window in VS
        /// </summary>
        public static void BringUpOutputWindow()
        {
            try
            {
                IVsWindowFrame windowFrame = null;
                IVsUIShell windowManager = Package.GetGlobalService(typeof (SVsUIShell)) as IVsUIShell;
                // GUID canot be readonly cos it has to be passed as a ref to the FindToolWindow API 
                // and it provides an overload that takes only ref to user's GUID struct and not 
                // a user's readonly GUID struct.
                var toolWndGuid = new Guid(ToolWindowGuids.Outputwindow);

                // Outside a running shell the service is absent and the method silently does
                // nothing.
                if (windowManager == null)
                {
                    return;
                }

                // Without a force-create flag the frame is only looked up, so a null frame ends
                // the method below.
                windowManager.FindToolWindow((uint) __VSFINDTOOLWIN.FTW_fFindFirst,
                                             ref toolWndGuid,
                                             out windowFrame);
                if (windowFrame == null)
                {
                    return;
                }

                // IsVisible returns an HRESULT, so 0 here is S_OK; in that case the frame is
                // hidden before the next line shows it again.
                if (windowFrame.IsVisible() == 0)
                {
                    windowFrame.Hide();
                }

                windowFrame.Show();
            }
            catch (Exception ex)
            {
                // Only the message text is logged; the exception never reaches the caller.
                Logger.Error("Error in bringing up output window: " + ex.Message);
            }
        }

        internal static OutputWindowPane GetOutputPane(string title, bool createNew = true)
        {
            // Null when the DTE service is unavailable, which makes every title-based operation a
            // no-op.
            var dte2 = (DTE2) Package.GetGlobalService(typeof (DTE)) as DTE2;
            if (dte2 == null)
            {
                return null;
            }

            // Runs on every lookup, including the no-create lookups used by RemoveOutputPane and
            // ClearOutputPane, so those also activate the Output window.
            dte2.ToolWindows.OutputWindow.Parent.Activate();

            OutputWindowPanes panes = dte2.ToolWindows.OutputWindow.OutputWindowPanes;

            try
            {
                // Item throws ArgumentException for an unknown title, so the catch below is the
                // not-found path.
                return panes.Item(title);
            }
            catch (ArgumentException)
            {
                if (createNew)
                {
                    return panes.Add(title);
                }

                return null;
            }
        }

        internal static IVsOutputWindowPane GetOutputPane(Guid guid, string title)
        {
            var outputWindow = Package.GetGlobalService(typeof (SVsOutputWindow)) as IVsOutputWindow;

            if (outputWindow == null)
            {
                Logger.DebugFormat("Unable to get shell output window");
                return null;
            }

            IVsOutputWindowPane window = null;

            // On a failed lookup the pane is created and then fetched again; the two 1 arguments
            // are CreatePane's initially-visible and clear-with-solution flags.
            if (ErrorHandler.Failed(outputWindow.GetPane(ref guid, out window)))
            {
                if (ErrorHandler.Succeeded(outputWindow.CreatePane(ref guid, title,1,1)))
                {
                    outputWindow.GetPane(ref guid, out window);
                }
            }

            // Whether creation or the second fetch failed, the outcome is judged only by window
            // staying null.
            if (window == null)
            {
                Logger.DebugFormat("Unable to get output window pane: {0}", title);
            }

            return window;
        }

        /// <summary>
        /// Activates the General output window. If it is not existing, creates it. 
        /// Activates and brings it to focus.
        /// </summary>
        public static void ActivateGeneralOutputPane()
        {
            // Keyed by the shell's General pane GUID, with the localized title used only if the
            // pane must be created.
            IVsOutputWindowPane pane = GetOutputPane(Microsoft.VisualStudio.VSConstants.GUID_OutWindowGeneralPane, ShellRes.OutWindowGeneralPaneTitle);

            if (pane == null)
            {
                return;
            }

            pane.Activate();
        }

        public static void WriteToOutputWindow(string title,
                                               string message,
                                               bool clearWindow = false,
                                               bool showOutputWindow = false)
        {
            OutputWindowPane pane = GetOutputPane(title);

            if (pane == null)
            {
                return;
            }

            if (clearWindow)
            {
                // Clearing comes before the null check, so a null message with clearWindow true
                // only empties the pane.
                pane.Clear();
            }

            if (message == null)
                return;

            // The pane is activated before the tool window is shown, so the shown window displays
            // this pane.
            pane.Activate();
            if (showOutputWindow)
            {
                BringUpOutputWindow();
            }
            pane.OutputString(message);
        }

        public static void RemoveOutputPane(string title)
        {
            // Passing false keeps a remove from creating the pane it is meant to delete.
            OutputWindowPane pane = GetOutputPane(title, false);

            if (pane == null)
            {
                return;
            }

            var outputWindow = Package.GetGlobalService(typeof(SVsOutputWindow)) as IVsOutputWindow;
            // The DTE pane exposes its GUID as a string, while deletion goes through the shell
            // service, which needs a Guid.
            var guid = new Guid(pane.Guid);
            try
            {
                if (outputWindow != null)
                {
                    outputWindow.DeletePane(ref guid);
                }
            }
            catch (Exception ex)
            {
                // A failed delete is logged at debug level only and leaves the pane in place.
                Logger.Debug(ex);
            }
        }

        public static void ClearOutputPane(string title)
        {
            // No-create lookup, so clearing an unknown title does nothing.
            OutputWindowPane pane = GetOutputPane(title, false);

            if (pane == null)
            {
                return;
            }

            pane.Clear();
        }

        /// <summary>
        ///     Write a message to general output window pane
        /// </summary>
        /// <param name="message"></param>
        /// <param name="clearWindow"></param>
        /// <param name="showOutputWindow"></param>
        public static void WriteToGeneralOutputPane(string message,
                                                    bool clearWindow = false,
                                                    bool showOutputWindow = false)
        {
            WriteToOutputWindow(Microsoft.VisualStudio.VSConstants.GUID_OutWindowGeneralPane,
                ShellRes.OutWindowGeneralPaneTitle, message, clearWindow, showOutputWindow);
        }

        /// <summary>
        ///     Write a message to build output window pane
        /// </summary>
        /// <param name="message"></param>
        /// <param name="clearWindow"></param>
        /// <param name="showOutputWindow"></param>
        public static void WriteToBuildOutputPane(string message,
                                                  bool clearWindow = false,
                                                  bool showOutputWindow = false)
        {
            // A null title; if the Build pane does not exist yet, CreatePane receives that null
            // title.
            WriteToOutputWindow(Microsoft.VisualStudio.VSConstants.GUID_BuildOutputWindowPane, (string)null,
                message, clearWindow, showOutputWindow);
        }

        /// <summary>
        /// Same steps as the title-based overload, but through the GUID-keyed shell pane, which is
        /// created when GetPane fails.
        /// </summary>
        public static void WriteToOutputWindow(Guid guid, string title,
                                               string message,
                                               bool clearWindow = false,
                                               bool showOutputWindow = false)
        {
            IVsOutputWindowPane pane = GetOutputPane(guid, title);

            if (pane == null)
            {
                return;
            }

            if (clearWindow)
            {
                pane.Clear();
            }

            if (message == null)
                return;

            pane.Activate();
            if (showOutputWindow)
            {
                BringUpOutputWindow();
            }
            pane.OutputString(message);
        }
    }
}
