/*
 * Wraps Visual Studio shell services for the extension: finding the automation object and service
 * provider, opening and closing the logic editor and tool windows, writing to Output window panes
 * and the status bar, and deciding whether the selection counts as a GSR context. Every member is
 * static and fetches the shell service it needs through Package.GetGlobalService on each call, so
 * nothing is cached between calls. Most members do nothing, or return null, 0 or false, when a
 * service is unavailable. Failing HRESULTs from window frames are turned into exceptions by
 * ErrorHandler.ThrowOnFailure.
 */
using EnvDTE;
using EnvDTE80;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.VsxBase.Utility;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using TORLELIX.Vsx.Globalization;
using System;

namespace TORLELIX.Utility
{
  public static class ShellUtils
  {
    private const int FInitVisible = 1;
    private const int FClearWithSolution = 1;
    public static DTE2 GetApplicationObject()
    {
            // Returns null when the SDTE service is not available or is not a DTE2.
            return Package.GetGlobalService(typeof(SDTE)) as DTE2;
        }

    public static int MainWindowHandle()
    {
            var dte = GetApplicationObject();

            if (dte != null)
           {
               // The window handle is narrowed to int; without an automation object the method
               // returns 0.
               return (int)dte.MainWindow.HWnd;
           }

           return 0;
        }

    public static bool IsLogicEditorWindowOpend(string path, out IVsWindowFrame frame)
    {
            // Checks for the document in the logic view only. The hierarchy and item id reported
            // by the shell are discarded, and the frame is what callers use to act on the window.
            return VsShellUtilities.IsDocumentOpen(GetServiceProvider(), path, Guids.GuidEditorLogicView,
                out _, out _, out frame);
        }

    public static void OpenLogicEditorWindow(string path)
    {
          OpenLogicEditorWindow(path, out IVsWindowFrame _);
        }

    public static void OpenLogicEditorWindow(string path, out IVsWindowFrame frame)
    {
            // Opens the file in the logic view through the same service provider and returns the
            // frame for callers that go on to show or close it.
            VsShellUtilities.OpenDocument(GetServiceProvider(), path, Guids.GuidEditorLogicView,
                out _, out _, out frame);
        }

    public static void OpenDiagnosticWindow()
    {
            ShowToolWindowByGuid(Guids.GSRDiagnosticWindowGUID, true);
        }

    public static void OpenGSRConfigWindow()
    {
            ShowToolWindowByGuid(Guids.GSRConfiglWindowGUID, true);
        }

    /// <summary>
    /// A failing Show raises an exception; when create is false, a tool window that does not exist
    /// yet is not shown.
    /// </summary>
    public static void ShowToolWindowByGuid(Guid guid, bool create)
    {
          IVsWindowFrame windowFrame = GetToolWindow(guid, create);
            if (windowFrame != null)
            {
                ErrorHandler.ThrowOnFailure(windowFrame.Show());
            }
        }

    public static void CloseToolWindow(Guid guid)
    {
          // Passes false so that closing never creates the window just to close it; a window that
          // was never created returns early.
          IVsWindowFrame toolWindow = GetToolWindow(guid, false);
            if (toolWindow == null)
            {
                return;
            }
            ErrorHandler.ThrowOnFailure(toolWindow.CloseFrame(65792U));
        }

    /// <summary>
    /// Closes the logic editor for a file only when the shell reports it open and returns its
    /// frame; blank paths and unopened files are ignored.
    /// </summary>
    public static void CloseEditoryFactoryWindow(string filePath)
    {
            if (string.IsNullOrWhiteSpace(filePath))
            {
                return;
            }

            IVsWindowFrame windowFrame;
            bool flag = IsLogicEditorWindowOpend(filePath, out windowFrame);

            if (windowFrame != null)
            {
                if (flag)
                {
                    ErrorHandler.ThrowOnFailure(windowFrame.CloseFrame(65792U));
                }
            }
        }

    public static IVsWindowFrame GetToolWindow(Guid guid, bool create)
    {
          IVsWindowFrame frame = null;
            if (Package.GetGlobalService(typeof(SVsUIShell)) is IVsUIShell vsUiShell)
            {
                // The create argument selects one of two flag values passed to FindToolWindow; if
                // the UI shell is unavailable, the frame stays null.
                uint dwToolWinType = create ? 524288U : 8388608U;
                vsUiShell.FindToolWindow(dwToolWinType, ref guid, out frame);
            }
            return frame;
        }

    public static System.IServiceProvider GetServiceProvider()
    {

            // Wraps the automation object as an OLE service provider; when it is unavailable,
            // callers such as the logic editor helpers receive null.
            if (Package.GetGlobalService(typeof(DTE)) is DTE2 dte2)
            {
                return new ServiceProvider((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)dte2);
            }
            return null;
        }

    public static void ShowMessageInOutputWindow(Guid guid, string localizedStringToOutput, bool clearWindow)
    {
          // Gets or creates the pane with the given GUID. Clearing happens before the write, so an
          // empty message with clearWindow true only empties the pane.
          IVsOutputWindowPane outputWindowPanel = GetOutputWindowPanel(guid);

            if (outputWindowPanel == null)
            {
                return;
            }

            if (clearWindow)
            {
                outputWindowPanel.Clear();
            }
            if (string.IsNullOrEmpty(localizedStringToOutput))
            {
                return;
            }
            // A newline is appended so that successive calls land on separate lines.
            outputWindowPanel.OutputString(localizedStringToOutput + '\n');
        }

    /// <summary>
    /// Clears through VsOutput before printing, so the message comes after the clear.
    /// </summary>
    public static void ShowMessageInGeneralPane(string message, bool show = true, bool active = false, bool clear = false)
    {
            if (clear)
            {
                VsOutput.ClearOutputWindow();
            }

            VsOutput.PrintToOutputWindow(message, show, active);
        }

    public static void ShowMessageInOutput(string message, bool show, bool active, bool clear)
    {
            IVsOutputWindow globalService = Package.GetGlobalService(typeof(SVsOutputWindow)) as IVsOutputWindow;
            if (globalService == null)
            {
                return;
            }

            // Targets the shared General pane; if getting it fails, the pane is created with a
            // localized caption and fetched again.
            Guid guidGeneral = VSConstants.OutputWindowPaneGuid.GeneralPane_guid;
            IVsOutputWindowPane pane = null;
            // The two 1 arguments to CreatePane are its initially-visible and clear-with-solution
            // flags.
            if (ErrorHandler.Failed(globalService.GetPane(ref guidGeneral, out pane)) && 
                ErrorHandler.Succeeded(globalService.CreatePane(ref guidGeneral, GeneralRes.OutputWindowCaption, 1, 1)))
            {
                globalService.GetPane(ref guidGeneral, out pane);
            }

            if (pane == null)
            {
                return;
            }

            // Steps run in a fixed order: hide when show is false, then activate and open the
            // Output window through the View.Output command, then clear, and finally write. A
            // cleared pane therefore still ends with this message.
            if (!show)
            {
                pane.Hide();
            }

            if (active)
            {
                pane.Activate();

                DTE applicationObject = (Package.GetGlobalService(typeof(SDTE)) as DTE);
                applicationObject?.ExecuteCommand("View.Output", string.Empty);
            }

            if (clear)
            {
                pane.Clear();
            }

            pane.OutputString(message +"\n");
        }

    /// <summary>
    /// Returns true only when both the pane and the automation object exist. The pane is activated
    /// and the Output window shown before the optional clear.
    /// </summary>
    public static bool ShowOutputWindowPane(Guid guid, bool clearWindow)
    {
            IVsOutputWindowPane outputWindowPanel = GetOutputWindowPanel(guid);
            if (outputWindowPanel == null)
            {
                return false;
            }

            if (Package.GetGlobalService(typeof(SDTE)) is DTE applicationObject)
            {
                outputWindowPanel.Activate();
                applicationObject.ExecuteCommand("View.Output", string.Empty);
                if (clearWindow)
                {
                    outputWindowPanel.Clear();
                }
                return true;
            }

            return false;
        }

    public static void SetStatusBarText(string msg)
    {
            if (Package.GetGlobalService(typeof(SVsStatusbar)) is IVsStatusbar statusBar)
            {
                statusBar.SetText(msg);
            }
        }

    /// <summary>
    /// Gets the pane by GUID; when that lookup fails, creates a visible pane with no caption and
    /// looks it up again. Callers treat a null result as no pane.
    /// </summary>
    private static IVsOutputWindowPane GetOutputWindowPanel(Guid guid)
    {
            IVsOutputWindow globalService = Package.GetGlobalService(typeof(SVsOutputWindow)) as IVsOutputWindow;
            IVsOutputWindowPane pane = null;
            if (ErrorHandler.Failed(globalService.GetPane(ref guid, out pane)) &&
                ErrorHandler.Succeeded(globalService.CreatePane(ref guid, null, 1, 1)))
            {
                globalService.GetPane(ref guid, out pane);
            }

            return pane;
        }

    /// <summary>
    /// True only when a CAM project is selected and the compared name equals one of two fixed
    /// names, ignoring case. With no current project, the CAM project's runtime type name is
    /// compared instead.
    /// </summary>
    public static bool IsGSRContext()
    {
            IAcfCamProject selectedCamProject = AcfUtil.GetSelectedCamProject();
            if (selectedCamProject == null)
            {
                return false;
            }

            IAcfProject currentSelectedProject = AcfUtil.GetCurrentSelectedProject();
            string name = currentSelectedProject == null
                ? selectedCamProject.GetType().ToString()
                : currentSelectedProject.Name;

            if (name.EqualsOrdinal("440C_CR30", true) || name.EqualsOrdinal("TORLELIX.Vsx.GSRLibrary", true))
            {
                return true;
            }

            return false;
        }

    public static void UpdateCommandUI(bool fImmediateUpdate = false)
    {
            if (Package.GetGlobalService(typeof(IVsUIShell)) is IVsUIShell uiShell)
            {
                // Passes 1 to ask the shell to refresh command state immediately and 0 otherwise;
                // nothing happens if the shell service cannot be obtained.
                uiShell.UpdateCommandUI(fImmediateUpdate ? 1 : 0);
            }
        }
    }
}
