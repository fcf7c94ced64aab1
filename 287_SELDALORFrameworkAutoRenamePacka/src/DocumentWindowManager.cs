/*
 * Does the editor and UI work for the rename services: opening a POU's document, running commands
 * in it, showing errors in message boxes and warnings in the output window, remembering and
 * reactivating the active window, and driving a status-bar progress bar. The progress methods
 * share _completeProgress on a fixed scale of 100 and are meant to be called in order:
 * ReportStartRename at 10, ClearStatusBar, ReportCrossReferenceCollectionComplete at 50,
 * ReportRenameProgress once per POU, then ReportRenameCompleted at 100. SaveActiveWindow must come
 * before RestoreActiveWindow.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.Workbench.Internal.Command;
using ZalveLia.Workbench.Mlge.Aam;
using ZalveLia.Workbench.Mlge.Core;
using Microsoft.VisualStudio.Shell;
using SELDALOR.Core.Globalization;
using SELDALOR.UI.Framework;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using EnvDTE;

namespace SELDALOR.Framework.AutoRenamePackage
{
  public class DocumentWindowManager : IDocumentWindowManager
  {
    private StatusBarProgress _statusBarProgress;
    private uint _totalProgress = 100;
    /// <summary>
    /// Share of the second half of the bar given to each POU; set only when at least one POU is to
    /// be updated, otherwise the previous value stays.
    /// </summary>
    private uint _incrementPerRename;
    private uint _completeProgress;
    /// <summary>
    /// Saved by SaveActiveWindow and kept until the next save; RestoreActiveWindow does nothing if
    /// no window was ever saved.
    /// </summary>
    private EnvDTE.Window _activeWindow;

    public DocumentWindowManager()
    {
      _statusBarProgress = new StatusBarProgress();
    }

    #region IDocumentWindowManager Members

    /// <summary>
    /// Returns null when the document lookup yields no pointer or the object is not an
    /// IAcfEditorDocument; the pointer is released in finally so the reference taken for the lookup
    /// is given back even if the cast throws.
    /// </summary>
    public IAcfEditorDocument OpenPouWindow(IAcfPou pou)
    {
      IntPtr punkDocData = IntPtr.Zero;
      IAcfEditorDocument documentWindow = null;
      try
      {
        // The ST or logic editor view needs to be open to 
        // update the references.
        bool isDocOpen;
        uint docCookie;
        punkDocData = Utilities.GetRdtDocument(pou, true, out isDocOpen, out docCookie);
        if (punkDocData != IntPtr.Zero)
        {
          // Get the editor document for the open pou.
          documentWindow = Marshal.GetObjectForIUnknown(punkDocData) as IAcfEditorDocument;
        }
      }
      finally
      {
        // Decrement the COM ref count since GetObjectForIUknown increments it.
        if (punkDocData != IntPtr.Zero)
        {
          Marshal.Release(punkDocData);
        }
      }
      return documentWindow;
    } // OpenPouWindow

    /// <summary>
    /// Runs the command through the command manager of the first sub-document of the window's
    /// master document, which is expected to be a WbLanguageContainerDocument.
    /// </summary>
    public void DoCommand(IAcfEditorDocument documentWindow, IWbCommand command)
    {
      // Get the MLGE sub-document for the pou.
      IWbSubDocument subDocument = ((documentWindow as WindowPane).Window
        as IWbMasterSight).Document.SubDocManager.First();

      WbLanguageContainerDocument mlgeDocument = subDocument as WbLanguageContainerDocument;

      mlgeDocument.CommandsManager.Do(command);
    } // DoCommand

    public void ReportLocalRenameLogicChangeError(IAcfVariable variable, string oldName)
    {
      CCWMessageBox.ShowError(string.Format(AutoRenameRes.LocalLogicChangeError, oldName, variable.Name),
        ShellRes.ConnectedComponentsCaption);

    }

    public void ReportGlobalRenameLogicChangeError(IAcfVariable variable, string oldName, IAcfPou conflictPou)
    {
      CCWMessageBox.ShowError(string.Format(AutoRenameRes.GlobalLogicChangeError, oldName, variable.Name, conflictPou.Name),
        ShellRes.ConnectedComponentsCaption);
    }

    /// <summary>
    /// Chooses the combined, locked-POU or closed-PVC text from the two flags and writes nothing
    /// when both are false; the non-short-circuit &amp; gives the same result as &amp;&amp; here.
    /// Non-system renames get the undo workaround text appended.
    /// </summary>
    public void ReportLockedPouOrUnopenPvc(string oldName, bool isSystemVariable, bool hasLockedPou, bool hasUnopenPvc)
    {
      OutputWindowUtility.BringUpOutputWindow();
      string messageFormat = string.Empty;
      if (hasLockedPou & hasUnopenPvc)
      {
        messageFormat = AutoRenameRes.LockedPouAndClosedPvcWarning;
      }
      else if (hasLockedPou)
      {
        messageFormat = AutoRenameRes.LockedPouWarning;
      }
      else if (hasUnopenPvc)
      {
        messageFormat = AutoRenameRes.ClosedPvcWarning;
      }
      else
      {
        return; //no output if neither of the conditions are meet
      }
      string message = string.Format(messageFormat, oldName);

      if (!isSystemVariable)
      {
        message += AutoRenameRes.UndoChangeFromVariableEditorWorkaround;
      }
      message += Environment.NewLine;

      OutputWindowUtility.WriteToGeneralOutputPane(message, false, false);

    }

    public void SaveActiveWindow()
    {
      DTE dte = Package.GetGlobalService(typeof(DTE)) as DTE;
      if (dte != null)
      {
        _activeWindow = dte.ActiveWindow;
      }
    }

    public void RestoreActiveWindow()
    {
      if (_activeWindow != null)
      {
        _activeWindow.Activate();
      }
    }

    public void ReportStartRename()
    {
      _completeProgress = 10u;
      _totalProgress = 100u;
      _statusBarProgress.OutputProgressToStatusBar(AutoRenameRes.CollectingReferences, _completeProgress, _totalProgress);
    }

    public void ClearStatusBar()
    {
      _statusBarProgress.OutputProgressToStatusBar(string.Empty, _totalProgress, _totalProgress);
    }

    /// <summary>
    /// Example: 4 POUs give 50 / 4 = 12 per POU, so the bar ends at 98 before completion; 60 POUs
    /// give 0 through integer division and the bar stays at 50.
    /// </summary>
    public void ReportCrossReferenceCollectionComplete(int numberOfPousToRename)
    {
      _completeProgress = 50;
      if (numberOfPousToRename > 0)
      {
        _incrementPerRename = _completeProgress / (uint)numberOfPousToRename;
      }
      _statusBarProgress.OutputProgressToStatusBar(AutoRenameRes.CollectingReferences, _completeProgress, _totalProgress);
    }

    /// <summary>
    /// Shows the current value before advancing it, so the first POU is reported at 50.
    /// </summary>
    public void ReportRenameProgress(string pouName)
    {
      string updateMsg = string.Format(AutoRenameRes.UpdatingReferenceFor, pouName);
      _statusBarProgress.OutputProgressToStatusBar(updateMsg, _completeProgress, _totalProgress);
      _completeProgress += _incrementPerRename;
    }

    /// <summary>
    /// Jumps to the full total, hiding any shortfall left by the integer division.
    /// </summary>
    public void ReportRenameCompleted()
    {
      _completeProgress = _totalProgress;
      string message = AutoRenameRes.ReferenceUpdateCompleted;
      _statusBarProgress.OutputProgressToStatusBar(message, _completeProgress, _totalProgress);
    }
    #endregion
  }
}
